/*
 * Connects the game to an Android channel SDK through the current activity, and Init also calls
 * the SDK's init. CheckLoginSign expects "uid|access_token", posts both to the game server and, on
 * its reply, reports the SDK uid as the login id. Pay scales the price to hundredths before
 * storing it. PayGetSigin then builds a sign string from that amount, asks the server to sign it
 * and forwards the pipe-joined order to the SDK. m_PluginPayVo is shared between Pay and the
 * asynchronous reply, so a second Pay made before the reply arrives replaces it.
 */
using UnityEngine;
using System;
using Utility;
using LitJson;

public class BILIBILIPlugin : MonoSingletion<BILIBILIPlugin>
{
    private AndroidJavaObject _JaveObject;

    //支付数据
    PluginPayVo m_PluginPayVo;

    protected override void OnAwake()
    {
        base.OnAwake();
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "BILIBILIPlugin";
        transform.SetParent(parent, false);
        //初始化_JaveObject
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void Init()
    {
        Debug.Log("------------InitBILIBILIPlugin");
        _JaveObject.Call("init", false);
    }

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

    void CheckLoginSign(string args)
    {
        // Needs at least two '|' fields; with fewer, args_[1] throws.
        string[] args_ = args.Split('|');
        WWWForm from = new WWWForm();
        from.AddField("uid", args_[0]);
        from.AddField("access_token", args_[1]);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "bilibili/login/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            // The login id is the uid from the SDK string, not a value taken from the server
            // reply.
            LoginSuccess(args_[0]);
        });
    }

    #region 方法 提交游戏信息
    //提交角色信息
    public void UpLoadRoleInfo(string roleName, string uid)
    {
        //角色名,uid
        string mes = uid + "|" + roleName;
        _JaveObject.Call("sendRoleInfo", mes);
    }

    public void CreatRole(string roleName, string uid)
    {
        // The uid comes first; the same message goes to creatRole and then to sendRoleInfo.
        string mes = uid + "|" + roleName;
        _JaveObject.Call("creatRole", mes);
        _JaveObject.Call("sendRoleInfo", mes);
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
        // Converts yuan to hundredths: "6" gives 600 and "6.5" gives 650. Rounding absorbs float
        // error in the product, and the rounded double prints with no decimals.
        float priceTemp = float.Parse(Product_Price) * 100;
        double currPrice = System.Math.Round(priceTemp);
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, currPrice.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        int fee = int.Parse(m_PluginPayVo.Product_Price);
        string notify_url = string.Empty;//回调地址(服务端回调)
        // The order number is "T" followed by the local clock in 100-nanosecond ticks.
        string out_trade_number = "T" + DateTime.Now.Ticks;//订单号
        // The currency amount is fee/100*10, truncated by the int cast: 600 gives 60, and 605
        // gives 60.5, which becomes 60.
        int currency_fee = (int)((fee / 100.0) * 10);

        // Concatenated with no separators in the order currency, fee, notify URL, order number,
        // for example "60" + "600" + "" + "T…".
        string sign_str = currency_fee.ToString() + fee.ToString() + notify_url + out_trade_number;
        WWWForm from = new WWWForm();
        from.AddField("sign_str", sign_str);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "bilibili/pay/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            string sign = s["data"]["sign"].ToString();
            string callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
            // Fields are joined by '|': fee, order number, name, description, callback info,
            // notify URL, sign.
            string mes = fee.ToString() + "|" + out_trade_number + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + callbackInfo + "|" + notify_url + "|" + sign;
            _JaveObject.Call("pay", mes);
        });

    }
    #endregion

    #region 方法 充值成功失败回调
    void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }

    /// <summary>
    /// Only closes the wait indicator; no message is shown on failure.
    /// </summary>
    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    #endregion
    #endregion
}
