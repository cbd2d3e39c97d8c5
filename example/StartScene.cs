using UnityEngine;

/// <summary>The start scene: GameMainCamera with the game's start class, as the scene file holds it.</summary>
public static class StartScene
{
    public static void Build()
    {
        var main = new GameObject("GameMainCamera");
        main.AddComponent<Camera>();
        main.AddComponent<GameMain>();

        // ---- issue 4: the reconnect dialog (NetSystem) ----
        var netSystem = (GameObject)Object.Instantiate(Resources.Load("Scene/NetSystem"));
        netSystem.name = "NetSystem";
    }
}
