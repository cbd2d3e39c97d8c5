using System.Collections.Generic;
using Protocol;
using ProtocolBuffer;
using UnityEngine;

/// <summary>
/// Keeps the running downloads (LoadAsset adds each one while it runs), and starts the download
/// that the server names in its download-path reply (3/14).
/// </summary>
public class DownLoadManager : MonoSingletion<DownLoadManager>
{
    /// <summary>The downloads now running.</summary>
    public List<WWW> m_DownLoading = new List<WWW>();

    /// <summary>Registers the download-path reply, once at start.</summary>
    public static void Register()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnDownLoadPath, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_DownLoadPath);
    }

    /// <summary>下载地址: the reply to ServerRes' CTS_DownLoadPath; ServerRes downloads the package.</summary>
    static void OnDownLoadPath(byte[] buffer)
    {
        ProtoMain.STC_DownLoadPath reply = new ProtoMain.STC_DownLoadPath();
        Serializer.Deserialize(reply, buffer, 4);
        ServerRes.Instance.DownLoadPath(reply.name, reply.type);
    }

    /// <summary>Stops every running download (on the way back to the login screen).</summary>
    public void StopAllDownLoad()
    {
        foreach (WWW www in m_DownLoading)
            www.Dispose();
        m_DownLoading.Clear();
    }
}
