using System.Collections;
using System.Collections.Generic;

/// <summary>Downloads a resource package.</summary>
public class LoadAsset
{
    public static Dictionary<string, LoadAssetInfo> Dic_Progress = new Dictionary<string, LoadAssetInfo>();

    public LoadAsset(string name)
    {
        throw new System.NotImplementedException("Photos: share, share panel, movie, photo and voice downloads");
    }

    public IEnumerator DownLoadPackage(string url, string name, int size)
    {
        throw new System.NotImplementedException("Photos: share, share panel, movie, photo and voice downloads");
    }
}
