using System.Collections.Generic;
using ProtoLogin;
using UnityEngine;

/// <summary>The start class on GameMainCamera, and the role's data.</summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public Camera m_MainCamera;
    public bool MainLock;
    public static RoleData m_RoleData = new RoleData();
    public static List<GirlInfo> m_GirlInfo = new List<GirlInfo>();
    public static GirlBinaryData m_GirlBinaryData = new GirlBinaryData();
    public static string m_uid = string.Empty;

    public void EnterMain() { } // placeholder until issue 3's EnterMain is merged

    public void ShowUI()
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void HideUI()
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
