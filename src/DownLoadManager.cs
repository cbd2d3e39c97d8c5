using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the running downloads.</summary>
public class DownLoadManager : MonoSingletion<DownLoadManager>
{
    /// <summary>The downloads now running.</summary>
    public List<WWW> m_DownLoading = new List<WWW>();

    /// <summary>Stops every running download (on the way back to the login screen).</summary>
    public void StopAllDownLoad()
    {
        foreach (WWW www in m_DownLoading)
            www.Dispose();
        m_DownLoading.Clear();
    }
}
