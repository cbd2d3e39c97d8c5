/*
 * Gives the game one static entry point for HTTP calls, and passes socket connection events on to
 * the message center. The HTTP helpers hand a URL to HttpManager and wrap the success callback.
 * That wrapper parses the reply text as JSON and checks that its code field is 0 before the caller
 * sees it; a nonzero code goes to the error callback with the raw text instead. The signed
 * variants first prefix the configured web game server address, so callers pass only a path. The
 * MonoBehaviour part stores itself as the instance in Awake and subscribes there to
 * ClientNetwork's connect success, fail and close events. It reposts them as special messages
 * 10000, 10001 and 10002, which WeakNetWork listens for; OnDestroy stops the heartbeat and
 * unsubscribes.
 */
using LitJson;
using Mono.Data.Sqlite;
using ProtocolBuffer;
using UnityEngine;
using Utility;

/// <summary>
/// 网络底层 
/// </summary>
public class NetLinkerManager : MonoBehaviour
{
    static NetLinkerManager instance;
    //Http
    #region HttpAsk

    //WWW顺序载入
    public static void Http_Get_Bytes(string url, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount = 0)
    {
        // Sends without signing and with false as the last flag, which the other helpers pass as
        // isEffect; the reply string goes straight to succeedFunc with no JSON parsing or code
        // check.
        HttpManager.GetInstance().Http_Get_Bytes(url, false, succeedFunc, errorFunc, RetryCount,false);

    }

    /// <summary>
    /// WWW顺序载入带签名无反响状态
    /// </summary>
    /// <param name="url">连接地址</param>
    /// <param name="isSign">是否需要签名</param>
    /// <param name="succeedFunc">成功反响</param>
    /// <param name="errorFunc">失败反响</param>
    /// <param name="RetryCount">重试次数</param>
    public static void Http_Get_JsonData(string url, bool isSign = true, DELE_VOID_JsonData succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        HttpManager.GetInstance().Http_Get_Bytes(url, isSign, delegate (string str)
        {
            // An empty reply shows a notice with a confirm button; errorFunc runs only once the
            // user presses it, not right away.
            if (string.IsNullOrEmpty(str))
            {
                Debug.LogError("-----Http_Get_JsonData服务器返回数据为空-------url:" + url);
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "服务器返回数据为空!", string.Empty, delegate
                {
                    if (errorFunc != null)
                        errorFunc("服务器返回数据为空!");
                    return;

                }, null, false);
                return;
            }
            JsonData jd = JsonMapper.ToObject(str);
            // The code field is turned into text and parsed as an int, so code 0 reaches
            // succeedFunc and any other value, e.g. 3, sends the whole reply text to errorFunc.
            int result = int.Parse(jd["code"]+"");
            if (result!= 0)
            {
                LogManager.LogError("获取数据出错:" + str + "---------url:" + url);
                if (errorFunc != null) errorFunc(str);
                return;
            }
            if (succeedFunc != null) succeedFunc(jd);

        }, errorFunc, RetryCount,true);

    }

    /// <summary>
    /// WWW顺序载入带签名
    /// </summary>
    /// <param name="url">连接地址</param>
    /// <param name="succeedFunc">成功反响</param>
    /// <param name="errorFunc">失败反响</param>
    /// <param name="RetryCount">重试次数</param>
    public static void Http_Get_Bytes_Sign(string url, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount = 0, bool isEffect = true)
    {
        // The URL is a path relative to the web game server, e.g. "mails/props/send" becomes that
        // server address followed by the path.
        url = string.Concat(CurrentBundleVersion.webGameServerIp, url);

        HttpManager.GetInstance().Http_Get_Bytes(url, true, delegate (string str)
        {
            // Unlike Http_Get_JsonData, an empty reply here is only logged: neither succeedFunc
            // nor errorFunc is called.
            if (string.IsNullOrEmpty(str))
            {
                Debug.LogError("-----Http_Get_Bytes_Sign服务器返回数据为空-------url:" + url);
                return;
            }
            JsonData jd = JsonMapper.ToObject(str);
            int result = int.Parse(jd["code"] + "");
            if (result != 0)
            {
                LogManager.LogError("获取数据出错:" + str + "---------url:" + url);
                if (errorFunc != null) errorFunc(str);
                return;
            }
            if (succeedFunc != null) succeedFunc(jd);

        }, errorFunc, RetryCount, isEffect);

    }

    /// <summary>
    /// WWW发送POST 请求带签名
    /// </summary>
    /// <param name="url">连接地址</param>
    /// <param name="param">发送数据</param>
    /// <param name="succeedFunc">成功反响</param>
    /// <param name="errorFunc">失败反响</param>
    /// <param name="RetryCount">重试次数</param>
    public static void Http_Post_Bytes_Sign(string url, WWWForm param, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount = 0, bool isEffect = true)
    {
        url = string.Concat(CurrentBundleVersion.webGameServerIp, url);

        // Same flow as Http_Get_Bytes_Sign but as a POST carrying the form fields; signing is
        // always requested.
        HttpManager.GetInstance().Http_Post_Bytes(url, param, true, delegate (string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("------Http_Post_Bytes_Sign服务器返回数据为空-------url：" + url);
                return;
            }
            JsonData jd = JsonMapper.ToObject(text);
            int result = int.Parse(jd["code"] + "");
            if (result != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                if (errorFunc != null) errorFunc(text);
                return;
            }
            if (succeedFunc != null) succeedFunc(jd);

        }, errorFunc, RetryCount, isEffect);

    }

    /// <summary>
    /// WWW发送POST 请求
    /// </summary>
    /// <param name="url">连接地址</param>
    /// <param name="param">发送数据</param>
    /// <param name="succeedFunc">成功反响</param>
    /// <param name="errorFunc">失败反响</param>
    /// <param name="RetryCount">重试次数</param>
    public static void Http_Post_JsonData(string url, WWWForm param, bool isSign = true, DELE_VOID_JsonData succeedFunc = null, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        // Takes the URL as given, without the server prefix, and signs only when isSign is true;
        // an empty reply is only logged.
        HttpManager.GetInstance().Http_Post_Bytes(url, param, isSign, delegate (string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("------Http_Post_Bytes_Sign服务器返回数据为空-------url：" + url);
                return;
            }
            JsonData jd = JsonMapper.ToObject(text);
            int result = int.Parse(jd["code"] + "");
            if (result != 0)
            {
                LogManager.LogError("获取数据出错:" + text + "---------url:" + url);
                if (errorFunc != null) errorFunc(text);
                return;
            }
            if (succeedFunc != null) succeedFunc(jd);

        }, errorFunc, RetryCount, true);
    }

    #endregion
    //Socket
    #region SocketAsk

    public static NetLinkerManager GetInstance
    {
        get
        {
            // Null until a NetLinkerManager's Awake has run; with more than one in the scene, the
            // last to wake is the one returned.
            return instance;
        }
    }


    private void Awake()
    {
        instance = this;
        // Subscribing here pairs with UnregisterEvent in OnDestroy, so a destroyed manager leaves
        // none of its handlers on the ClientNetwork singleton.
        RegisterEvent();
    }

    void RegisterEvent()
    {
        Singleton<ClientNetwork>.Instance.onConnectSuccess += OnNetConnectSuccess;
        Singleton<ClientNetwork>.Instance.onConnectFail += OnNetConnectFailed;
        Singleton<ClientNetwork>.Instance.onConnectClose += OnNetConnectClose;
    }
    void UnregisterEvent()
    {
        Singleton<ClientNetwork>.Instance.onConnectSuccess -= OnNetConnectSuccess;
        Singleton<ClientNetwork>.Instance.onConnectFail -= OnNetConnectFailed;
        Singleton<ClientNetwork>.Instance.onConnectClose -= OnNetConnectClose;
    }
    void OnNetConnectFailed()
    {
        LogManager.Log("Unity获知消息:网络连接失败");
        // 10001 is the failure message that WeakNetWork's reconnect logic waits on to schedule its
        // next attempt.
        MessageCenter.Instance.EnterSpecialMsg(10001, null);
    }

    void OnNetConnectSuccess()
    {
        LogManager.Log("Unity获知消息:网络连接成功");
        MessageCenter.Instance.EnterSpecialMsg(10000, null);
    }

    void OnNetConnectClose()
    {
        LogManager.Log("Unity获知消息:网络被断开");
        MessageCenter.Instance.EnterSpecialMsg(10002, null);
    }
    void OnDestroy()
    {
        // Stopping the heartbeat also disconnects the socket, before the event handlers are
        // removed.
        WeakNetWork.instance.EndHeartBeat();
        UnregisterEvent();
    }
    #endregion
}
