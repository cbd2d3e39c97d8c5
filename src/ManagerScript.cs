using UnityEngine;

/// <summary>Keeps the game's shared services and runs coroutines for plain classes.</summary>
public class ManagerScript : MonoBehaviour
{
    public static ManagerScript Instance;
    public ClientNetwork m_ClientNetwork;
    /// <summary>file:// address of StreamingAssets, with a trailing slash.</summary>
    public string AssetsPath;

    void Awake()
    {
        Instance = this;
        m_ClientNetwork = Utility.Singleton<ClientNetwork>.Instance;
        AssetsPath = "file://" + Application.streamingAssetsPath + "/";
        Signs.Register();
        SettingHeadReply.Register();
        ShopCtr.Register();
        DownLoadManager.Register();
    }
}
