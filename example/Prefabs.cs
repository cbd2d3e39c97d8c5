using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs a scene would hold, built in code with just the objects and components the scripts
/// look up, bind or find by path. Each feature's file adds a "Register..." method to this class;
/// RegisterAll calls every one of them.
/// </summary>
public static partial class Prefabs
{
    public static void RegisterAll()
    {
        foreach (MethodInfo m in typeof(Prefabs).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
            .Where(m => m.Name.StartsWith("Register") && m.GetParameters().Length == 0).OrderBy(m => m.Name))
            m.Invoke(null, null);
    }

    /// <summary>A prefab root registered under path, outside the scene.</summary>
    public static GameObject Asset(string path, string name)
    {
        GameObject go = EngineHost.NewAsset(name);
        Resources.Register(path, go);
        return go;
    }

    public static GameObject Node(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Node(parent, name).AddComponent<T>();
    }

    public static Text Label(GameObject parent, string name, string text = "")
    {
        Text t = Add<Text>(parent, name);
        t.text = text;
        return t;
    }

    /// <summary>A child with a Button whose click calls target's method, as the inspector sets it.</summary>
    public static Button ClickButton(GameObject parent, string name, Object target, string method)
    {
        Button b = Add<Button>(parent, name);
        if (target != null) b.onClick.AddPersistentListener(target, method);
        return b;
    }

    /// <summary>An Animation with the clips given (see AnimationClip's constructor for events).</summary>
    public static Animation Anim(GameObject go, params AnimationClip[] clips)
    {
        Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (AnimationClip c in clips) a.AddClip(c, c.name);
        return a;
    }

    /// <summary>The zero-length "Press" and "Normal" clips a button's Animation plays.</summary>
    public static Animation PressAnim(GameObject go)
    {
        return Anim(go, new AnimationClip("Press", 0), new AnimationClip("Normal", 0));
    }
}
