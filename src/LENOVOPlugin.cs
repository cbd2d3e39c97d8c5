/*
 * Connects the game to a channel SDK through Java calls on the current Android activity. Login,
 * exit and pay go out as Java calls, and results arrive on single-string handlers. A login is
 * confirmed by posting the SDK ticket to lenovo/login/sign and dispatching the accountId the
 * server returns. Pay converts the price to hundredths and stores the product in m_PluginPayVo.
 * PayGetSigin then reads it to build the Java pay arguments, with no server round trip.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class LENOVOPlugin : MonoSingletion<LENOVOPlugin>
{

    AndroidJavaObject _JaveObject;


    /// <summary>
    /// Product from the latest Pay call; PayGetSigin reads it, so Pay must set it before that runs.
    /// </summary>
    private PluginPayVo m_PluginPayVo;

    protected override void OnAwake()
    {
        base.OnAwake();
        var parent_ = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "LENOVOPlugin";
        transform.SetParent(parent_, false);
        AndroidJavaClass androidC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = androidC.GetStatic< AndroidJavaObject >("currentActivity");
    }
    public void Init()
    {
        Debug.Log("------------InitCOOLPADPlugin");
    }
    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }

    public void Login()
    {
        _JaveObject.Call("login");
    }

    /// <summary>
    /// A sign-out from the SDK clears the session through ChannelMgr, which is passed an empty
    /// string.
    /// </summary>
    void Signout(string args)
    {
        ChannelMgr.Instance.Signout(string.Empty);
    }

    void CheckLoginSign(string args)
    {
        // Only the first '|'-separated field, the ticket, is sent to the server.
        string[] args_s = args.Split('|');

        WWWForm form = new WWWForm();
        form.AddField("ticket", args_s[0]);

        string url = CurrentBundleVersion.webGameServerIp + "lenovo/login/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            // The dispatched id is the accountId from the server's data object, not a value from
            // the SDK string.
            JsonData dataTable = s["data"];
            string accountId = dataTable["accountId"].ToString();
            LoginSuccess(accountId);

        });
    }

    public void UpLoadRoleInfo(string rolename, string uid)
    {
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
        // Converts the price to hundredths, so "6" becomes 600. A float product can land slightly
        // off a whole number, so Math.Round is applied before the value becomes text.
        float price = float.Parse(Product_Price) * 100;
        double Product_price = Math.Round(price);
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, Product_price.ToString(), Product_Desc);

        PayGetSigin();
    } 
    

    void PayGetSigin()
    {

        // The order id joins the user id, product id and product name with '_', for example
        // "1001_3_Gems".
        string cpOrderId = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        string payId = "YOUR_PAY_ID";
        // The Java pay argument is the pay id, the price in hundredths and the order id, in that
        // order.
        string playArgs = payId + "|" + m_PluginPayVo.Product_Price + "|" + cpOrderId;
        _JaveObject.Call("pay", playArgs);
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
}
