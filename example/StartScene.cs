using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start scene, as the scene file holds it: GameMainCamera with the game's start class, the
/// managers' object (SceneChangeDebug with its log settings, ManagerScript, Commons,
/// NetLinkerManager, MonoBehaviourForSCO, ServerRes), the sounds and the system dialog. Every root is built inactive and activated at the end, so each
/// Awake finds its inspector references set, as when Unity loads a scene.
/// </summary>
public static class StartScene
{
    public static void Build()
    {
        var main = Root("GameMainCamera");
        GameMain game = main.AddComponent<GameMain>();
        game.m_MainCamera = main.AddComponent<Camera>();

        var manager = Root("Manager");
        manager.AddComponent<SceneChangeDebug>();
        manager.AddComponent<ManagerScript>();
        Commons commons = manager.AddComponent<Commons>();
        manager.AddComponent<NetLinkerManager>();
        manager.AddComponent<MonoBehaviourForSCO>();

        var audio = Root("MainAudioSources");
        MainAudioSources sources = audio.AddComponent<MainAudioSources>();
        sources.BackMusicSource = Prefabs.Add<AudioSource>(audio, "BackMusic");
        sources.BackMusicSource.clip = Resources.Load<AudioClip>("Music/BackMusic");
        sources.BackMusicSource.loop = true;
        sources.EffectSource = Prefabs.Add<AudioSource>(audio, "Effect");
        sources.GuideSource = Prefabs.Add<AudioSource>(audio, "Guide");

        var system = Root("SystemCamera");
        commons.SystemCamera = system.AddComponent<Camera>();
        manager.AddComponent<ServerRes>().m_SystemCamera = commons.SystemCamera;
        GameObject canvas = Prefabs.Node(system, "SystemCanvas");
        canvas.AddComponent<Canvas>().worldCamera = commons.SystemCamera;
        SystemMessage message = canvas.AddComponent<SystemMessage>();
        GameObject dialog = Prefabs.Node(canvas, "SystemMessage");
        message.SystemMessageObj = dialog;
        message.TitleTxt = Prefabs.Label(dialog, "Title");
        message.ContentTxt = Prefabs.Label(dialog, "Content");
        Button sure = Prefabs.ClickButton(dialog, "Sure", message, "SureClick");
        message.SureTxt = Prefabs.Label(sure.gameObject, "Text", "确定");
        Prefabs.Node(sure.gameObject, "guideCont");
        Button cancel = Prefabs.ClickButton(dialog, "Cancel", message, "CancelClick");
        message.CancelObj = cancel.gameObject;
        message.CancelTxt = Prefabs.Label(cancel.gameObject, "Text", "取消");
        message.CloseObj = Prefabs.ClickButton(dialog, "Close", message, "CloseClick").gameObject;

        foreach (GameObject root in new[] { main, manager, audio, system })
            root.SetActive(true);

        // The reconnect dialog (NetSystem).
        var netSystem = (GameObject)Object.Instantiate(Resources.Load("Scene/NetSystem"));
        netSystem.name = "NetSystem";
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
