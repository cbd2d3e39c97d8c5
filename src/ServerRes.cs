/*
 * Makes sure media files exist before use and fetches missing ones for download. Each check
 * coroutine looks for a local file (for voice, a name in a JSON list), starts a request or
 * download when needed and sets AlowType to 1, then yields frame by frame until AlowType is
 * changed elsewhere. The movie and photo checks ask the server over the client network, while the
 * NoServer and voice paths build a URL from CurrentBundleVersion.download and run
 * LoadAsset.DownLoadPackage on ManagerScript. Before each of those downloads, a progress entry for
 * the resource name is registered in LoadAsset.Dic_Progress.
 */
using System.IO;
using LitJson;
using Protocol;
using UnityEngine;

public class ServerRes : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static ServerRes Instance {
        get { return s_Instance; }
    }

    void Start() {
        s_Instance = this;
    }
    /// <summary>
    /// 检测视频是否存在
    /// </summary>
    /// <param name="name">视频名称</param>
    public System.Collections.IEnumerator CheckMovieRes(string name) {
        // Reset to 0 so that a file already on disk lets the wait loop end at once; the intro
        // movie returns before any file check.
        AlowType = 0;
        //开场视频不需要下载
        if(name == "intro") {
            yield break;
        }
        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, name);

        FileInfo _fileinfo = new FileInfo(FilePath);
        if(!_fileinfo.Exists) {
            ProtoMain.CTS_DownLoadPath data = new ProtoMain.CTS_DownLoadPath();
            // The name needs at least one underscore, and only its first two parts are sent; for
            // example, "date_03_b" requests "date_03".
            string[] movieName = name.Split('_');
            data.type = 1;
            data.name = string.Format("{0}_{1}", movieName[0], movieName[1]);
            // Type 1 marks a movie request; the photo check uses type 2.
            ManagerScript.Instance.m_ClientNetwork.Send(data, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_DownLoadPath, false);
            AlowType = 1;
        }
        while(AlowType==1) {
            yield return null;
        }
    }
    /// <summary>
    /// 检测视频是否存在
    /// </summary>
    /// <param name="resName">视频名称</param>
    public System.Collections.IEnumerator CheckMovieResNoServer(string resName, DELE_VOID mCallFun = null) {
        AlowType = 0;
        //开场视频不需要下载
        if(resName == "intro") {
            yield break;
        }
        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, resName);

        FileInfo _fileinfo = new FileInfo(FilePath);
        if(!_fileinfo.Exists) {
            DownLoadPath(resName, 1);
            AlowType = 1;
        }
        while(AlowType == 1) {
            yield return null;
        }
        // State 2 means terminated, so the callback runs only when the wait ends in another state,
        // including when the file was already present.
        if(AlowType == 2) {
        } else if(mCallFun != null) {
            mCallFun();
        }
    }
    /// <summary>
    /// Types 1 and 3 are movies and type 2 is photos. Type 3 downloads without showing the DownLoad
    /// panel and passes 10240 as DownLoadPackage's third argument where the others pass 0. Any
    /// other type leaves the URL empty.
    /// </summary>
    public void DownLoadPath(string resName, int type) {
        string DownLoadPath = string.Empty;
        if(type == 1 || type == 3)
            DownLoadPath = string.Format("{0}/chinamovie/{1}.o", CurrentBundleVersion.download, resName);
        else if(type == 2) {
            DownLoadPath = string.Format("{0}/chinaphoto/{1}.o", CurrentBundleVersion.download, resName);
        }
        if(type != 3) {
            // Only the first request for a name creates the progress entry; a repeat reuses it,
            // since Dictionary.Add would throw on a duplicate key.
            if(!LoadAsset.Dic_Progress.ContainsKey(resName)) {
                LoadAssetInfo temp = new LoadAssetInfo();
                temp.asset = null;
                temp.progress = 0;
                LoadAsset.Dic_Progress.Add(resName, temp);
            }
            // Here the download starts only inside the panel-loaded callback, whereas the voice
            // check starts its download before loading the panel.
            UIResourceLoadMgr.LoadUIPanel("Commons/DownLoad", (o, obs) => {
                LoadAsset TownLoadAsset = new LoadAsset(resName);
                ManagerScript.Instance.StartCoroutine(TownLoadAsset.DownLoadPackage(DownLoadPath, resName, 0));
                GameObject Gobj = o as GameObject;
                Gobj.name = "DownLoad";
                Gobj.transform.SetParent(GameMain.Instance.transform);
                // The panel renders with the singleton's m_SystemCamera.
                Gobj.GetComponent<Canvas>().worldCamera = Instance.m_SystemCamera;
                Gobj.GetComponentInChildren<DownLoad>().filename = resName;
                Gobj.GetComponentInChildren<DownLoad>().bDownLoad = true;
            }, new object[0]);

        } else {
            if(!LoadAsset.Dic_Progress.ContainsKey(resName)) {
                LoadAssetInfo temp = new LoadAssetInfo();
                temp.asset = null;
                temp.progress = 0;
                LoadAsset.Dic_Progress.Add(resName, temp);
            }
            LoadAsset TownLoadAsset = new LoadAsset(resName);
            ManagerScript.Instance.StartCoroutine(TownLoadAsset.DownLoadPackage(DownLoadPath, resName, 10240));
        }
    }
    /// <summary>
    /// S协程检测谢贞照片资源是否存在，不存在则进行下载
    /// </summary>
    public System.Collections.IEnumerator CheckXiezhenRes(string name) {
        // Photos are .jpg files under XieZhen; a missing one is requested with type 2 using the
        // name unchanged.
        string FilePath = string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, name);

        FileInfo _fileinfo = new FileInfo(FilePath);
        if(!_fileinfo.Exists) {
            ProtoMain.CTS_DownLoadPath data = new ProtoMain.CTS_DownLoadPath();
            data.type = 2;
            data.name = name;
            ManagerScript.Instance.m_ClientNetwork.Send(data, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_DownLoadPath, false);
            AlowType = 1;
        }
        while(AlowType == 1) {
            yield return null;
        }
    }
    /// <summary>
    ///检测语音资源是否存在
    /// </summary>
    public System.Collections.IEnumerator CheckVoiceRes(string name) {
        // The voice list is a JSON array of names read through WWW from the assets path; a name
        // that isn't listed sets AlowType to 2 and returns without downloading.
        string path = string.Format("{0}VoiceChat/DateVoice/voice.json", ManagerScript.Instance.AssetsPath);
        WWW www_voice = new WWW(path);
        yield return www_voice;
        JsonData json = JsonMapper.ToObject(www_voice.text);
        www_voice.Dispose();
        bool bVoiceRes = false;
        for(int i = 0; i < json.Count; i++) {
            if((string)json[i] == name) {
                bVoiceRes = true;
                break;
            }
        }
        if(!bVoiceRes) {
            AlowType = 2;
            yield break;
        }
        string DownLoadPath = string.Format("{0}/myvoice/{1}.o", CurrentBundleVersion.download, name);
        AlowType = 1;
        if(!LoadAsset.Dic_Progress.ContainsKey(name)) {
            LoadAssetInfo temp = new LoadAssetInfo();
            temp.asset = null;
            temp.progress = 0;
            LoadAsset.Dic_Progress.Add(name, temp);
        }
        LoadAsset TownLoadAsset = new LoadAsset(name);
        ManagerScript.Instance.StartCoroutine(TownLoadAsset.DownLoadPackage(DownLoadPath, name, 0));
        UIResourceLoadMgr.LoadUIPanel("Commons/DownLoad", (o, obs) => {
            GameObject Gobj = o as GameObject;
            Gobj.name = "DownLoad";
            Gobj.transform.SetParent(GameMain.Instance.transform);
            Gobj.GetComponent<Canvas>().worldCamera = Instance.m_SystemCamera;
            Gobj.GetComponentInChildren<DownLoad>().filename = name;
            Gobj.GetComponentInChildren<DownLoad>().bDownLoad = true;
        }, new object[0]);
        while(AlowType == 1) {
            yield return null;
        }

    }

    #region 变量
    static ServerRes s_Instance = null;//单例 
    public byte AlowType = 0;//继续下载限制.0可继续，1停止，2终止  
    public Camera m_SystemCamera = null;
    #endregion
}
