/*
 * Bridges the game to a channel SDK running in the current Android activity. Login and pay
 * requests go out as Java calls, and results come back through the single-string handlers on this
 * object. A login is confirmed by posting the SDK fields to the game server's huawei/login/sign
 * route before ChannelMgr receives the player id. Payment is a chain: Pay asks Java for the
 * content to sign, PayGetSigin has the server sign it, and the sign goes to the Java pay call. Pay
 * opens the PayWaitEffectClock wait UI, which PaySuccess and PayFail close with the same key.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class HUAWEIPlugin : MonoSingletion<HUAWEIPlugin>
{

    /// <summary>
    /// Current Unity activity, fetched once in OnAwake; every Java call in this class goes through
    /// it, so none can run before OnAwake.
    /// </summary>
    AndroidJavaObject _JaveObject;

    protected override void OnAwake()
    {
        base.OnAwake();
        // Needs a GameObject named ChannelMgr in the scene; if Find returns null, reading
        // .transform throws.
        var parent_ = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "HUAWEIPlugin";
        transform.SetParent(parent_, false);
        AndroidJavaClass androidC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = androidC.GetStatic< AndroidJavaObject >("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitHUAWEISdk");
    }
    public void Login()
    {

        _JaveObject.Call("login");
    }

    public void CheckPay()
    {
        _JaveObject.Call("checkPay");
    }


    void CheckLoginSign(string args)
    {
        // Expects at least four '|'-separated fields in the order ts, playerId, playerLevel,
        // playerSSign; "t|p9|5|s" gives playerId "p9". Fewer fields make the indexing throw.
        string[] args_s = args.Split('|');

        WWWForm form = new WWWForm();
        form.AddField("ts", args_s[0]);
        form.AddField("playerId", args_s[1]); 
        form.AddField("playerLevel", args_s[2]); 
        form.AddField("playerSSign", args_s[3]);

        string url = CurrentBundleVersion.webGameServerIp + "huawei/login/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            // The reply body is not read; reaching this callback dispatches login with the
            // playerId field from the SDK string.
            LoginSuccess(args_s[1]);

        });
    }

    /// <summary>
    /// 返回登录成功
    /// </summary>
    /// <param name="pid">用户ID</param>
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);
    }

    /// <summary>
    /// 登录失败
    /// </summary>
    /// <param name="errStr">返回错误信息</param>
    void LoginFaile(string errStr)
    {
        // A null or empty error text falls back to a default retry message.
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty);
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="Product_Id">渠道充值ID</param>
    /// <param name="Product_Name">产品名字</param>
    /// <param name="Product_Price">产品价格</param>
    /// <param name="Product_Desc">产品描述</param>
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
        // Whatever description was passed is replaced by a fixed prefix plus the product name.
        Product_Desc = "购买" + Product_Name;
        // Example: Pay("3", "Gems", "6") with m_uid 1001 gives "6|Gems|购买Gems|1001_3"; the last
        // field joins the user id and product id with '_'.
        string playArgs = Product_Price + "|" + Product_Name + "|" + Product_Desc + "|" + GameMain.m_uid + "_" + Product_Id;
        // Synchronous Java call that returns the content to be signed; the signing itself is done
        // by the server in PayGetSigin.
        var cont = _JaveObject.Call <string>("getPaySignContent", playArgs);
        PayGetSigin(cont);
    }

    /// <summary>
    /// 返回支付成功
    /// </summary>
    /// <param name="args">参数集</param>
    void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }

    /// <summary>
    /// 返回支付失败
    /// </summary>
    /// <param name="errorStr">返回错误信息</param>
    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }

    /// <summary>
    /// 获得支付签名
    /// </summary>
    void PayGetSigin(string cont)
    {
        WWWForm form = new WWWForm();
        form.AddField("sign_str", cont);
        
        string url = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            // Reads data.sign from the server reply and passes it alone to the Java pay call.
            string pSign = s["data"]["sign"].ToString();
            _JaveObject.Call("pay", pSign);
        });
    }

    /// <summary>
    /// 获得订单查询签名
    /// </summary>
    void QueryGetSigin(string cont)
    {
        WWWForm form = new WWWForm();
        form.AddField("sign_str", cont);

        string url = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            string pSign = s["data"]["sign"].ToString();
            // Unlike PayGetSigin, this resends the original content with the sign appended after a
            // '|' for the Java getOrderDetail call.
            string playArgs = cont + "|" + pSign;
            _JaveObject.Call("getOrderDetail", playArgs);
        });
    }
}
