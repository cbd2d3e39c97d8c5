/*
 * Bridges the game to an Android channel SDK through the current Unity activity. Public methods
 * call Java methods on that activity, and the private single-string methods receive results back.
 * Login runs the SDK login; CheckLoginSign then posts the SDK's sid to the game server, stores the
 * accountId from the reply and dispatches login to ChannelMgr. accountId is shared state that role
 * upload and payment both read, so both depend on a finished login. Pay asks the game server to
 * sign an order and hands the signed, pipe-joined order to the SDK; PaySuccess and PayFail close
 * the wait indicator.
 */
using UnityEngine;
using System;
using Utility;
using LitJson;

public class ALIGAMEPlugin : MonoSingletion<ALIGAMEPlugin>
{
    /// <summary>
    /// Current Android activity, fetched once in OnAwake; every SDK call goes through it, so a call
    /// made before OnAwake would hit null.
    /// </summary>
    private AndroidJavaObject _JaveObject;

    //支付数据
    PluginPayVo m_PluginPayVo;

    //阿里独有的账户id-只用来上传角色信息用的
    string accountId;

    protected override void OnAwake()
    {
        base.OnAwake();
        // An object named ChannelMgr must already exist, since GameObject.Find returns null
        // otherwise and .transform throws. The fixed object name lets messages addressed to this
        // object by name reach the callbacks below.
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "ALIGAMEPlugin";
        transform.SetParent(parent, false);

        //初始化_JaveObject
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void Init()
    {
        Debug.Log("------------InitALIGAMEPlugin");
    }

    #region 退出游戏
    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }
    #endregion

    #region 方法 登录

    public void Login()
    {
        _JaveObject.Call("login");
    }
    //sdk 执行登出回调方法
    void Signout(string args)
    {
        ChannelMgr.Instance.Signout();
    }

    //校验服务器端
    void CheckLoginSign(string args)
    {
        // Only the first '|' field is used as the sid; input without any '|' yields the whole
        // string.
        string[] list = args.Split('|');
        WWWForm from = new WWWForm();
        from.AddField("sid", list[0]);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "ali/login/sign");
        // Login is reported only from the server reply, after accountId is read from
        // data.accountId.
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            JsonData jd = s["data"];
            accountId = jd["accountId"].ToString();
            LoginSuccess(accountId);
        });
    }

    #region 方法 提交游戏信息
    public void UpLoadRoleInfo(string rolename, string uid)
    {
        //角色名,uid
        WWWForm from = new WWWForm();
        from.AddField("rolename", rolename);
        from.AddField("uid", uid);
        from.AddField("accountId", accountId);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "ali/game_info");
        NetLinkerManager.Http_Post_JsonData(url, from, false);
    }

    public void CreatRole(string roleName, string uid)
    {
        // Joined with the uid first, then the role name.
        string mes = uid + "|" + roleName;
        _JaveObject.Call("creatRole", mes);
    }
    #endregion
    #endregion

    #region 方法 结果回调
    /*登陆*/
    //登陆成功
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);
    }

    //登陆失败
    void LoginFaile(string errStr)
    {
        // Empty or null error text is replaced by a default message before the dialog is shown.
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty);
    }

    #region 方法 充值
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // The price is stored unscaled here, unlike the plugins in this document that convert it
        // to hundredths.
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, Product_Price, Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        //回调地址(服务端回调)
        string notify_url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "ali/pay/callback");
        //订单号
        string cpOrderId = ServerTime.GetDateTimeNow().ToString("yyyyMMddHHmmss");

        WWWForm from = new WWWForm();
        from.AddField("notifyUrl", notify_url);
        // For example, m_uid 1001, id "1" and name "10元宝" give "1001_1_10元宝".
        string callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        from.AddField("callbackInfo", callbackInfo);
        from.AddField("amount", m_PluginPayVo.Product_Price);
        from.AddField("cpOrderId", cpOrderId);
        from.AddField("accountId", accountId);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "ali/pay/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            string sign = s["data"]["sign"].ToString();
            // Fields are joined by '|' in a fixed order: price, order id, account, callback info,
            // notify URL, sign. A '|' inside any value would shift the later fields. cpOrderId and
            // callbackInfo are captured by the lambda, so the values sent match the ones that were
            // signed.
            string mes = m_PluginPayVo.Product_Price + "|" + cpOrderId + "|" + accountId + "|" + callbackInfo + "|" + notify_url + "|" + sign;
            _JaveObject.Call("pay", mes);
        });
    }
    #endregion

    #region 方法 充值成功失败回调
    void PaySuccess(string args)
    {
        // Closes the wait indicator keyed "PayWaitEffectClock"; the success notice warns that
        // arrival may be delayed.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }

    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    #endregion
    #endregion
}
