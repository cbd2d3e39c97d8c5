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
    /// <summary>The chosen photo's index in XieZhenNames.</summary>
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
        iWitchXZ = index;
        StartCoroutine(ShowXieZhen(XieZhenNames[index]));
    }

    IEnumerator ShowXieZhen(string name)
    {
        yield return ServerRes.Instance.CheckXiezhenRes(name);
        string path = XieZhenPath(name);
        if (!File.Exists(path))
            yield break;
        WWW www = new WWW("file://" + path);
        yield return www;
        m_ChoicePath = path;
        _bigImg.texture = www.texture;
        www.Dispose();
    }

    public static string XieZhenPath(string name)
    {
        return string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, name);
    }

    /// <summary>分享按钮: the share chooser pops up.</summary>
    public void OpenShare()
    {
        bIsInShare = true;
        ShareTypeCtScript.gameObject.SetActive(true);
        ShareTypeCtScript.StartBig();
    }
}
