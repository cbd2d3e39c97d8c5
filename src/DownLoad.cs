using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The download panel (below the Commons/DownLoad canvas): shows the progress of the download of
/// filename while bDownLoad is set, and closes the panel when the download has ended.
/// </summary>
public class DownLoad : MonoBehaviour
{
    public string filename;
    public bool bDownLoad;
    /// <summary>进度</summary>
    public Text ProgressTxt;

    void Update()
    {
        if (!bDownLoad)
            return;
        LoadAssetInfo info;
        if (LoadAsset.Dic_Progress.TryGetValue(filename, out info))
        {
            ProgressTxt.text = string.Format("正在下载 {0}%", (int)(info.progress * 100));
        }
        else
        {
            // LoadAsset removes the entry once the download is saved, has failed or was stopped.
            bDownLoad = false;
            Destroy(transform.parent.gameObject);
        }
    }
}
