/*
 * Connects a native Android channel SDK to the game through the current Unity activity. Login
 * results are checked with the game server before the uid is dispatched to ChannelMgr. Pay
 * converts the price to cents, has the server sign it to get an access key and order number, shows
 * an unlimited wait clock and starts the native pay, whose success or failure callback closes that
 * clock.
 */
using LitJson;
using System;
using UnityEngine;

public class VIVOPlugin : MonoSingletion<VIVOPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo;

    protected override void OnAwake()
    {
        base.OnAwake();
        // ChannelMgr must already exist, since GameObject.Find returns null otherwise and reading
        // transform then fails.
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "VIVOPlugin";
        transform.SetParent(parent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this._JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Debug.Log("------------InitVIVOSdk");
    }

    /// <summary>
    /// 登录
    /// </summary>
    public void Login()
    {
        this._JaveObject.Call("login");
    }
    /// <summary>
    /// 补单-不用
    /// </summary>
    public void CheckPay()
    {
    }
    private void CheckLoginSign(string args)
    {
        // Expects at least two pipe-separated fields: the second is sent as the auth token, and
        // the first is the uid dispatched once the server responds; the response body itself is
        // not read.
        string[] argss = args.Split('|');      
        WWWForm form = new WWWForm();
        form.AddField("authtoken", argss[1]);//第二个是openid
        string uri = CurrentBundleVersion.webGameServerIp + "vivo/login/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, s =>
        {
            LoginSuccess(argss[0]);//第一个是UID
        }, null);
    }

    /// <summary>
    /// 登录成功
    /// </summary>
    /// <param name="pid"></param>
    private void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);   
       ChannelMgr.Instance.DispatchLogin(pid);
    }
    /// <summary>
    /// 登录失败
    /// </summary>
    /// <param name="errStr"></param>
    private void LoginFaile(string errStr)
    {
        if (string.IsNullOrEmpty(errStr))
            errStr = "登录失败,请检查重试！";
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty, null, null, false);
    }
    /// <summary>
    /// 发送角色信息
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="uid"></param>
    public void UpLoadRoleInfo(string roleName, string uid)
    {
        // Sent to the native side as uid|roleName.
        string args = uid + "|" + roleName;
        this._JaveObject.Call("sendRoleInfo", args);
    }
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Price becomes cents: "6" gives 600, sent as "600".
        float pricefen = float.Parse(Product_Price) * 100;
        double prices = Math.Round(pricefen);
        this.m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, prices + "", Product_Desc);
        this.PayGetSigin();
    }
    private void PayGetSigin()
    {
        WWWForm form = new WWWForm();
        form.AddField("orderTitle", m_PluginPayVo.Product_Name);
        form.AddField("orderDesc", m_PluginPayVo.Product_Desc);
        form.AddField("orderAmount", m_PluginPayVo.Product_Price);
        // The ext info string ties the order to the player as uid_productId_productName.
        form.AddField("extInfo", GameMain.m_uid + "_" + m_PluginPayVo.Product_Id+ "_" + m_PluginPayVo.Product_Name);
        string uri = CurrentBundleVersion.webGameServerIp + "vivo/pay/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, s =>
        {
            JsonData data = s["data"];
            // Name, description, price, access key and order number are joined with '|' in this
            // order.
            string playArgs = m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + m_PluginPayVo.Product_Price + "|" + data["accessKey"].ToString() + "|" + data["orderNumber"].ToString();
            // Opened before the native call; only PaySuccess or PayFail close it.
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
            this._JaveObject.Call("pay", playArgs);
        }, null);
    }


    private void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty, null, null, false);
    }

    private void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }


    /// <summary>
    /// Has the server sign the given content, then passes content|signature to the native
    /// getOrderDetail call.
    /// </summary>
    private void QueryGetSigin(string cont)
    {
        WWWForm form = new WWWForm();
        form.AddField("sign_str", cont);
        string uri = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, s =>
        {
            string sign = s["data"]["sign"].ToString();
            string playArgs = cont + "|" + sign;
            this._JaveObject.Call("getOrderDetail", playArgs);
        }, null);
    }

    public void ExitGame()
    {
        this._JaveObject.Call("exitGame");
    } 
}
