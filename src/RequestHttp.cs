using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A form post whose fields are set in data first.</summary>
public class RequestHttp
{
    public static Dictionary<string, string> data = new Dictionary<string, string>();

    /// <summary>Posts data's fields to url; callback gets the answer's text when it arrives.</summary>
    public static IEnumerator Post(string url, DELE_VOID_STRING callback)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> field in data)
            form.AddField(field.Key, field.Value);
        WWW www = new WWW(url, form);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            LogManager.LogError("RequestHttp请求失败:", www.error, "---------url:", url);
            yield break;
        }
        if (callback != null)
            callback(www.text);
    }
}
