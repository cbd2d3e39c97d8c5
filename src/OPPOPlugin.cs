/*
 * Connects the game to a channel SDK through Java calls on the current Android activity. Pay
 * builds the whole order locally, with the price in hundredths and a server callback route, and
 * hands it to Java with no server signing step. A login is confirmed by posting the SDK ssoid and
 * token to oppo/login/sign and then dispatching the ssoid. UpLoadRoleInfo passes role data to the
 * SDK.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class OPPOPlugin : MonoSingletion<OPPOPlugin>
{

    AndroidJavaObject _JaveObject;


    private PluginPayVo m_PluginPayVo;

	protected override void OnAwake()
    {
        base.OnAwake();
        var parent_ = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "OPPOPlugin";
        transform.SetParent(parent_, false);
        AndroidJavaClass androidC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = androidC.GetStatic<AndroidJavaObject>("currentActivity");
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
    /// 支付
    /// </summary>
    /// <param name="Product_Id">商品ID</param>
    /// <param name="Product_Name">商品名称</param>
    /// <param name="Product_Price">商品价格</param>
    /// <param name="Product_Desc">商品描述</param>
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Price "6" gives 600, and Math.Round removes float error. The double is concatenated
        // directly, so a whole value prints without a decimal point.
        float price = float.Parse(Product_Price) * 100;
        double Product_price = Math.Round(price);
        // The order id joins the user id, product id and product name with '_', for example
        // "1001_3_Gems".
        string cpOrderId = GameMain.m_uid + "_" + Product_Id + "_" + Product_Name;
        string callBackUrl = CurrentBundleVersion.webGameServerIp + "oppo/pay/callback";
        // The fields are order id, price in hundredths, name, description and callback URL,
        // separated by '|'. A '|' inside the name or description would shift the later fields.
        string playArg = cpOrderId + "|" + Product_price + "|" + Product_Name + "|" + Product_Desc + "|" + callBackUrl;
        _JaveObject.Call("pay", playArg);
    }

    public void UpLoadRoleInfo(string roleName, string uid)
    {
        // The Java sendRoleInfo call expects the uid first, then the role name.
        string playArg = uid + "|" + roleName;
        _JaveObject.Call("sendRoleInfo", playArg);
    } 
    void CheckLoginSign(string args)
    {
        // Expects ssoid then token, '|'-separated; the ssoid is also the id dispatched on success.
        string[] args_s = args.Split('|');

        WWWForm form = new WWWForm();
        form.AddField("ssoid", args_s[0]);
        form.AddField("token", args_s[1]);

        string url = CurrentBundleVersion.webGameServerIp + "oppo/login/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            LoginSuccess(args_s[0]);

        });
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
    /// 返回登录成功
    /// </summary>
    /// <param name="pid">用户ID</param>
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);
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
    /// 返回支付成功
    /// </summary>
    /// <param name="args">参数集</param>
    void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }

    void Signout(string args)
    {
    }
}
