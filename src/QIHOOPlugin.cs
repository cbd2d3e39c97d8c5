/*
 * Bridges a native Android channel SDK to the game through the current Unity activity. Login
 * results arrive as pipe-separated strings, which CheckLoginSign or Signout send to the game
 * server; the returned id is kept in user_id. Pay converts the price, asks the server to sign an
 * order that includes that id, and hands the signed fields to the native pay call.
 */
using LitJson;
using System;
using UnityEngine;

public class QIHOOPlugin : MonoSingletion<QIHOOPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo;
    /// <summary>
    /// Set only from the server's login sign responses; PayGetSigin sends it, so a pay needs a
    /// completed sign first.
    /// </summary>
    private string user_id;

    protected override void OnAwake()
    {
        base.OnAwake();
        // GameObject.Find returns null when no ChannelMgr object exists, so that object must be in
        // the scene before this wakes.
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "QIHOOPlugin";
        transform.SetParent(parent, false);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Every native call below goes to this activity object by method name.
        this._JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitCOOLPADPlugin");
    }

    public void ExitGame()
    {
        this._JaveObject.Call("exitGame");
    }

    public void Login()
    {
        this._JaveObject.Call("login");
    }

    /// <summary>
    /// Reports exit role info first, then signs the token as CheckLoginSign does and passes the
    /// returned id to ChannelMgr.Signout.
    /// </summary>
    private void Signout(string args)
    {
        ChannelMgr.Instance.ExitGameUpLoadRoleInfo();
        // Only the first pipe-separated field, the access token, is used.
        string[] argss = args.Split('|');
        WWWForm form = new WWWForm();
        form.AddField("mAccessToken", argss[0]);
        string uri = CurrentBundleVersion.webGameServerIp + "360/login/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, s =>
        {
            JsonData data = s["data"];
            this.user_id = data["id"].ToString();//返回加密的UID
            ChannelMgr.Instance.Signout(user_id);//退出切换账号

        }, null);
    }

    private void CheckLoginSign(string args)
    {
        string[] argss = args.Split('|');

        WWWForm form = new WWWForm();
        form.AddField("mAccessToken", argss[0]);
        string uri = CurrentBundleVersion.webGameServerIp + "360/login/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, s =>
        {
            JsonData data = s["data"];
            this.user_id = data["id"].ToString();//返回加密的UID
            this.LoginSuccess(user_id);
        }, null);
    }

    public void UpLoadRoleInfo(string eventType, string rolename, string uid, string level, string gemNum)
    {
        // Fields are joined in the order uid, rolename, gemNum, eventType, level, which differs
        // from the parameter order.
        string args = uid + "|" + rolename + "|" + gemNum + "|" + eventType + "|" + level;
        this._JaveObject.Call("sendRoleInfo", args);
    }

    private void ExitGameUpLoadRoleInfo(string args)
    {
        ChannelMgr.Instance.ExitGameUpLoadRoleInfo();
    }

    private void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);
    }

    private void LoginFaile(string errStr)
    {
        // A null or empty error falls back to a default message.
        if (string.IsNullOrEmpty(errStr))
            errStr = "登录失败,请检查重试！";
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty, null, null, false);
    }

    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Converts the price string to cents: "0.99" times 100 gives a float near 99, which
        // Math.Round turns into 99, sent as "99".
        float pricefen = float.Parse(Product_Price) * 100;
        double prices = Math.Round(pricefen);
        this.m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, prices + "", Product_Desc);
        this.PayGetSigin();

    }
    private void PayGetSigin()
    {
        // Ties the order to the player as uid_productId_productName; the same string goes to the
        // server and to the native pay call.
        string callbackinfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id+ "_" + m_PluginPayVo.Product_Name;
        string app_uid = GameMain.m_uid;
        string app_uname =GameMain.m_RoleData.Name;
        string notify_url = CurrentBundleVersion.webGameServerIp + "360/pay/callback";
        string appName = Application.productName;
        WWWForm form = new WWWForm();
        form.AddField("product_id", m_PluginPayVo.Product_Id);
        form.AddField("product_name", m_PluginPayVo.Product_Name);
        form.AddField("amount", m_PluginPayVo.Product_Price);
        form.AddField("app_uid", app_uid);//cp唯一id
        form.AddField("app_uname", app_uname);//角色名
        form.AddField("app_ext1", callbackinfo);

        form.AddField("user_id", user_id);

        string uri = CurrentBundleVersion.webGameServerIp + "360/pay/sign";
        NetLinkerManager.Http_Post_JsonData(uri, form, false, jd =>
        {
            string order_token = jd["data"]["order_token"].ToString();
            string token_id = jd["data"]["token_id"].ToString();
            string out_order_id=jd["data"]["order_id"].ToString();
            // Twelve fields in a fixed order: token id, order token, price, name, product id,
            // notify URL, app name, role name, uid, callback info, user id, order id.
            string playArgs = token_id + "|" + order_token + "|" + m_PluginPayVo.Product_Price + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Id + "|" + notify_url + "|" + appName + "|" + app_uname + "|" + app_uid + "|" + callbackinfo + "|" + user_id+"|"+out_order_id;
            Debug.Log("----u--------order_id:" + out_order_id);
            this._JaveObject.Call("pay", playArgs);
        }, null);
    }


    private void PaySuccess(string args)
    {
        // Success and failure both close the pay wait clock; only success shows the confirmation
        // message.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty, null, null, false);
    }

    private void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
