using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads a resource package into persistentDataPath, into the folder ServerRes checks for its
/// kind (the download server's folder in the address: chinamovie, chinaphoto or myvoice). The
/// download is kept in DownLoadManager while it runs; its progress is in Dic_Progress under its
/// name until it ends. When it ends it releases ServerRes.AlowType: 0 once saved (unless a check
/// was abandoned meanwhile), 2 when it failed or was stopped.
/// </summary>
public class LoadAsset
{
    public static Dictionary<string, LoadAssetInfo> Dic_Progress = new Dictionary<string, LoadAssetInfo>();

    /// <summary>The name its progress is kept under.</summary>
    private string m_Name;

    public LoadAsset(string name)
    {
        m_Name = name;
    }

    /// <param name="url">下载地址: .../chinamovie/name.o, .../chinaphoto/name.o or .../myvoice/name.o</param>
    /// <param name="name">资源名称</param>
    /// <param name="size">unused: the download reports its own progress</param>
    public IEnumerator DownLoadPackage(string url, string name, int size)
    {
        WWW www = new WWW(url);
        List<WWW> downLoading = DownLoadManager.Instance.m_DownLoading;
        downLoading.Add(www);
        while (!www.isDone)
        {
            SetProgress(m_Name, www.progress);
            yield return null;
            // StopAllDownLoad disposed it and emptied the list: the download is abandoned.
            if (!downLoading.Contains(www))
            {
                Finish(null);
                yield break;
            }
        }
        downLoading.Remove(www);
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning("----下载失败:" + url + " " + www.error);
            www.Dispose();
            Finish(null);
            yield break;
        }
        string path = SavePath(url, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, www.bytes);
        www.Dispose();
        Debug.Log("----下载完成:" + path);
        Finish(path);
    }

    /// <summary>Where ServerRes looks for the package: movies .mp4, photos .jpg, voices .mp3.</summary>
    static string SavePath(string url, string name)
    {
        string format = "{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4";
        if (url.Contains("/chinaphoto/"))
            format = "{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg";
        else if (url.Contains("/myvoice/"))
            format = "{0}/SyncFolder/Memory/Resource/Voice/{1}.mp3";
        return string.Format(format, Application.persistentDataPath, name);
    }

    static void SetProgress(string name, float progress)
    {
        LoadAssetInfo info;
        if (Dic_Progress.TryGetValue(name, out info))
            info.progress = progress;
    }

    /// <summary>Ends the download: its progress entry goes (the download panel closes) and the
    /// waiting check is released.</summary>
    void Finish(string path)
    {
        LoadAssetInfo info;
        if (Dic_Progress.TryGetValue(m_Name, out info))
        {
            info.asset = path;
            info.progress = 1;
            Dic_Progress.Remove(m_Name);
        }
        if (path == null)
            ServerRes.Instance.AlowType = 2;
        else if (ServerRes.Instance.AlowType == 1)
            ServerRes.Instance.AlowType = 0;
    }
}
