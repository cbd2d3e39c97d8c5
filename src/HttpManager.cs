using System.Collections;
using UnityEngine;

/// <summary>
/// HTTP requests to the game's web servers, run as coroutines on ManagerScript. isSign adds
/// "sign=Util.CreatSign()" to the query; a failed request is tried again up to RetryCount more
/// times; isEffect shows the loading page while the request is open.
/// </summary>
public class HttpManager
{
    private static HttpManager _instance;

    public static HttpManager GetInstance()
    {
        if (_instance == null)
            _instance = new HttpManager();
        return _instance;
    }

    public void Http_Get_Bytes(string url, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount, bool isEffect)
    {
        ManagerScript.Instance.StartCoroutine(Request(url, null, isSign, succeedFunc, errorFunc, RetryCount, isEffect));
    }

    public void Http_Post_Bytes(string url, WWWForm form, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount, bool isEffect)
    {
        ManagerScript.Instance.StartCoroutine(Request(url, form, isSign, succeedFunc, errorFunc, RetryCount, isEffect));
    }

    IEnumerator Request(string url, WWWForm form, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount, bool isEffect)
    {
        string key = "HttpManager_" + url;
        if (isEffect)
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited(key);
        WWW www = null;
        for (int i = 0; i <= RetryCount; i++)
        {
            string address = url;
            if (isSign)
                address = StringPool.StringConcat(url, url.Contains("?") ? "&" : "?", "sign=", Util.CreatSign());
            www = form == null ? new WWW(address) : new WWW(address, form);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
                break;
            LogManager.LogWarning("Http请求失败:", www.error, "---------url:", address);
        }
        if (isEffect)
            NetLinkerWaitMgr.instance.EndWaitUI(key);
        if (string.IsNullOrEmpty(www.error))
        {
            if (succeedFunc != null)
                succeedFunc(www.text);
        }
        else if (errorFunc != null)
        {
            errorFunc(www.error);
        }
    }
}
