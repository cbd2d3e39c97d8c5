using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The photo (写真) list of the memory panel: choosing a photo checks it (asking the server for it
/// when it is not on the device) and shows it large; the share button opens the share chooser.
/// </summary>
public class MemoryXieZhens : MonoBehaviour
{
    public ShareTypeCt ShareTypeCtScript;
    /// <summary>The index in XieZhenNames of the photo shown large.</summary>
    public int iWitchXZ;
    public bool bIsInShare;
    /// <summary>The file of the photo shown large.</summary>
    public string m_ChoicePath;
    public RawImage _bigImg;
    /// <summary>The photos of the list, by resource name.</summary>
    public string[] XieZhenNames;

    /// <summary>点击写真</summary>
    public void ChooseXieZhen(int index)
    {
        StartCoroutine(ShowXieZhen(index));
    }

    IEnumerator ShowXieZhen(int index)
    {
        string name = XieZhenNames[index];
        yield return ServerRes.Instance.CheckXiezhenRes(name);
        string path = XieZhenPath(name);
        if (!File.Exists(path))
            yield break;
        WWW www = new WWW("file://" + path);
        yield return www;
        m_ChoicePath = path;
        _bigImg.texture = www.texture;
        iWitchXZ = index;
        www.Dispose();
    }

    public static string XieZhenPath(string name)
    {
        return string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, name);
    }

    /// <summary>分享按钮: the share chooser pops up, only while a photo is shown large.</summary>
    public void OpenShare()
    {
        if (string.IsNullOrEmpty(m_ChoicePath))
            return;
        bIsInShare = true;
        ShareTypeCtScript.gameObject.SetActive(true);
        ShareTypeCtScript.StartBig();
    }
}
