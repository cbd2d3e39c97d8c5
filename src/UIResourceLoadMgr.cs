using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads UI panels from their prefabs and art by name. Panels are instantiated from Resources and
/// kept so DestroyAllUIPanel can remove them; sprites and textures are loaded by asset name.
/// </summary>
public static class UIResourceLoadMgr
{
    public delegate void LoadCallback(Object o, object[] args);

    private static List<GameObject> m_Panels = new List<GameObject>();
    private static Dictionary<string, GameObject> m_Beforehand = new Dictionary<string, GameObject>();

    /// <summary>Instantiates the panel prefab at path and hands the copy to callback with args.</summary>
    public static void LoadUIPanel(string path, LoadCallback callback, object[] args = null)
    {
        GameObject panel = Instantiate(path);
        if (callback != null)
            callback(panel, args);
    }

    /// <summary>Instantiates the panel now and keeps it under name for GetUIPanel.</summary>
    public static void LoadUIPanelBeforehand(string path, string name)
    {
        m_Beforehand[name] = Instantiate(path);
    }

    /// <summary>Hands the panel loaded beforehand under name to callback (null when there is none).</summary>
    public static void GetUIPanel(string name, LoadCallback callback, object[] args = null)
    {
        GameObject panel;
        m_Beforehand.TryGetValue(name, out panel);
        if (callback != null)
            callback(panel, args);
    }

    public static void DestroyAllUIPanel()
    {
        foreach (GameObject panel in m_Panels)
        {
            if (panel != null)
                Object.Destroy(panel);
        }
        m_Panels.Clear();
        m_Beforehand.Clear();
    }

    public static void LoadAsset_Sprite(string name, OptionalSingleParams callback, Image image = null)
    {
        Sprite sprite = Resources.Load(name, typeof(Sprite)) as Sprite;
        if (image != null)
            image.sprite = sprite;
        if (callback != null)
            callback(sprite);
    }

    public static void LoadAsset_Texture(string name, OptionalSingleParams callback, RawImage image = null)
    {
        Texture texture = Resources.Load(name, typeof(Texture)) as Texture;
        if (image != null)
            image.texture = texture;
        if (callback != null)
            callback(texture);
    }

    static GameObject Instantiate(string path)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UIResourceLoadMgr: no panel at " + path);
            return null;
        }
        GameObject panel = Object.Instantiate(prefab) as GameObject;
        m_Panels.Add(panel);
        return panel;
    }
}
