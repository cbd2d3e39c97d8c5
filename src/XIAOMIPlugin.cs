/*
 * Connects a native Android channel SDK to the game. Login is verified by posting the uid and
 * session to the game server, and then the uid is dispatched to ChannelMgr. Pay fetches a server
 * order id with a GET and starts the native pay behind an unlimited wait clock, which the success
 * or failure callback closes.
 */
using LitJson;
using System;
using UnityEngine;

public class XIAOMIPlugin : MonoSingletion<XIAOMIPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo;

    protected override void OnAwake()
    {
        base.OnAwake();
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "XIAOMIPlugin";
        transform.SetParent(parent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        this._JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Debug.Log("------------InitXIAOMISdk");
    }
    /// <summary>
    /// 登录
    /// </summary>
    public void Login()
    {
        this._JaveObject.Call("login");
    }
    /// <summary>
    /// 补单
    /// </summary>
    public void CheckPay()
    {
    }
    private void CheckLoginSign(string args)
    {
        string[] argss = args.Split('|');
        WWWForm form = new WWWForm();
        // Field one is the uid and field two the session; args needs both, or the index throws.
        form.AddField("uid", argss[0]);
        form.AddField("session", argss[1]);
        string uri = CurrentBundleVersion.webGameServerIp + "xiaomi/login/sign";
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
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // No cents conversion here: the price is floored to whole units, so "6.9" becomes 6, sent
        // as "6".
        float pricefen = float.Parse(Product_Price);
        double prices = Math.Floor(pricefen);
        this.m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, prices+"", Product_Desc);
        this.PayGetSigin();
    }
    private void PayGetSigin()
    {
        string uri = CurrentBundleVersion.webGameServerIp + "xiaomi/pay/sign";
        // The request carries no product fields; only cpOrderId is read from the response.
        NetLinkerManager.Http_Get_JsonData(uri, false, s =>
        {
            JsonData data = s["data"];
            string orderid = data["cpOrderId"].ToString();
            string callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
            // Native pay receives the order id, then the uid_productId_productName callback info,
            // then the floored price.
            string playArgs = orderid + "|" + callbackInfo + "|" + m_PluginPayVo.Product_Price;
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
            this._JaveObject.Call("pay", playArgs);
        }, null);
    }
    private void PaySuccess(string args)
    {
        // Closes the wait clock opened in PayGetSigin before showing the success message.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty, null, null, false);
    }

    private void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
