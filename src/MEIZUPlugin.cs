/*
 * Connects the game to a channel SDK through Java calls on the current Android activity, and to
 * the game server for signing. CheckLoginSign stores the SDK user id in the uid field, posts it
 * with the session to meizu/login/sign and dispatches login with it. Pay stores the product in
 * m_PluginPayVo, and PayGetSigin posts the order fields with that uid to meizu/pay/sign. The
 * server's order id, sign and create time are then joined with the product fields into the Java
 * pay argument. Payment sends whatever uid the last CheckLoginSign stored, which is empty before
 * any login.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class MEIZUPlugin : MonoSingletion<MEIZUPlugin>
{

    AndroidJavaObject _JaveObject;


    private PluginPayVo m_PluginPayVo;

    /// <summary>
    /// SDK user id from the last CheckLoginSign; it starts empty and PayGetSigin reuses it.
    /// </summary>
    string uid = string.Empty;
    protected override void OnAwake()
    {
        base.OnAwake();
        var parent_ = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "MEIZUPlugin";
        transform.SetParent(parent_, false);
        AndroidJavaClass androidC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = androidC.GetStatic< AndroidJavaObject >("currentActivity");
    }
    public void Init()
    {
        Debug.Log("------------InitMEIZUPlugin");
    }
    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }

    public void Login()
    {
        _JaveObject.Call("login");
    }

    void Signout(string args)
    {
        ChannelMgr.Instance.Signout(string.Empty);
    }

    void CheckLoginSign(string args)
    {
        // Expects uid then session, '|'-separated, for example "42|abc".
        string[] args_s = args.Split('|');

        WWWForm form = new WWWForm();
        uid = args_s[0];
        form.AddField("uid", uid);
        form.AddField("session", args_s[1]);	

        string url = CurrentBundleVersion.webGameServerIp + "meizu/login/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
			// Dispatches the uid field as it stands when the reply arrives; the reply body is not
			// read.
			LoginSuccess(uid);
        });
    }

    public void UpLoadRoleInfo(string rolename, string uid)
    {}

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
        // The price is stored as given, with no conversion to hundredths, and is sent that way as
        // both the per-item price and the total price.
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, Product_Price, Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        // user_info joins the user id, product id and product name with '_', as in "1001_3_Gems".
        // It is posted to the server and repeated in the Java arguments.
        string user_info = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
       

        WWWForm form = new WWWForm();
        form.AddField("uid", uid);
        form.AddField("product_id", m_PluginPayVo.Product_Id);
        form.AddField("product_subject", m_PluginPayVo.Product_Name);
        form.AddField("product_body", m_PluginPayVo.Product_Desc);
        form.AddField("product_per_price", m_PluginPayVo.Product_Price);
        form.AddField("total_price", m_PluginPayVo.Product_Price);
        form.AddField("user_info", user_info);

        string url = CurrentBundleVersion.webGameServerIp + "meizu/pay/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            // The order id and create time come from the server reply and are passed on together
            // with its sign.
            string pSign = s["data"]["sign"].ToString();
            string pCpOrderId = s["data"]["cp_order_id"].ToString();
            string createTime = s["data"]["create_time"].ToString();

            //cp_order_id|sign|userinfo|total_price|product_id|product_subject|product_body|createtime
            string playArgs = pCpOrderId + "|" + pSign + "|" + user_info + "|" + m_PluginPayVo.Product_Price + "|" + m_PluginPayVo.Product_Id + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + createTime;

            _JaveObject.Call("pay", playArgs);
        });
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
