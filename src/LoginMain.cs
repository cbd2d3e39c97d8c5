using UnityEngine;

/// <summary>
/// 登录界面 (the LoginCamera panel): initialises the channel, its login button logs in through
/// the channel, and it runs mLoadCallFun (set by whoever loaded it) once loaded.
/// </summary>
public class LoginMain : MonoBehaviour
{
    public static bool m_InitSuccess;
    public DELE_VOID mLoadCallFun;

    void Start()
    {
        ChannelMgr.Instance.Init();
        m_InitSuccess = true;
        if (mLoadCallFun != null)
        {
            mLoadCallFun();
            mLoadCallFun = null;
        }
    }

    /// <summary>登录按钮</summary>
    public void OnClickLogin()
    {
        ChannelMgr.Instance.Login();
    }
}
