/*
 * Links the game to an Android channel SDK through the current activity. CheckLoginSign sends the
 * SDK auth code to the game server and keeps the access_token and openid from its reply; openid
 * becomes the login id. Payment fetches a sign from the server with a plain GET. It then passes
 * the stored token, openid, product name, callback info and sign to the SDK, so paying depends on
 * a finished login. ExitGame and UpLoadRoleInfo do nothing here.
 */
using UnityEngine;
using System;
using Utility;
using LitJson;

public class COOLPADPlugin : MonoSingletion<COOLPADPlugin>
{
    private AndroidJavaObject _JaveObject;

    //支付数据
    PluginPayVo m_PluginPayVo;

    //游戏登录验证后返回的
    private string access_token;
    private string openid;

    protected override void OnAwake()
    {
        base.OnAwake();
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "COOLPADPlugin";
        transform.SetParent(parent, false);

        //初始化_JaveObject
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    public void Init()
    {
        Debug.Log("------------InitCOOLPADPlugin");
    }

    #region 退出游戏
    public void ExitGame()
    {
        //暂无退出游戏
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
        string[] list = args.Split('|');
        WWWForm from = new WWWForm();
        // Only the first '|' field is sent.
        from.AddField("mAuthCode", list[0]);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "cool/login/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            JsonData jd = s["data"];
            access_token = jd["access_token"].ToString();
            openid = jd["openid"].ToString();
            LoginSuccess(openid);
        });
    }

    #region 方法 提交游戏信息
    public void UpLoadRoleInfo(string rolename, string uid)
    {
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
        // Converts yuan to hundredths, so "1" becomes "100".
        float priceTemp = float.Parse(Product_Price) * 100;
        double currPrice = System.Math.Round(priceTemp);
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, currPrice.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        string callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;

        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "cool/pay/sign");
        // The request carries no order data; the sign is fetched before the message is built in
        // the reply.
        NetLinkerManager.Http_Get_JsonData(url, false, (s) =>
        {

            string sign = s["data"]["sign"].ToString();
            // The count is fixed at one item per payment.
            string chatetCount = "1";
            // Fields are joined by '|': token, openid, name, callback info, count, sign.
            string mes = access_token + "|" + openid + "|" + m_PluginPayVo.Product_Name + "|" + callbackInfo + "|" + chatetCount + "|"+sign;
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

    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    #endregion
    #endregion
}
