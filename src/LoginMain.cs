using UnityEngine;

/// <summary>The login screen.</summary>
public class LoginMain : MonoBehaviour
{
    public static bool m_InitSuccess;
    public DELE_VOID mLoadCallFun;
}
