/*
 * Implements IBasePlugin over a Java plugin singleton that OnAwake obtains, along with a wechat
 * plugin singleton. Every SDK call goes through papa_pluginObject, which only OnAwake sets. A
 * login is confirmed by posting the SDK uid and token to the 5fun/login/sign route and dispatching
 * the uid. Payment is built locally and passed straight to the Java pay call. CreatRole reports
 * both creatRole and enterGame, while UpLoadRoleInfo reports enterGame only.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PAPAPlugin : MonoSingletion<PAPAPlugin>, IBasePlugin
{
    AndroidJavaObject wechat_pluginObject;
    AndroidJavaObject papa_pluginObject;
    PluginPayVo m_PluginPayVo;


    public void CheckLoginSign(string args)
    {
        // Expects uid then token; "42|tk" dispatches "42" once the server replies.
        string[] args_s = args.Split('|');

        WWWForm form = new WWWForm();
        form.AddField("uid", args_s[0]);
        form.AddField("token", args_s[1]);
        string url=CurrentBundleVersion.webGameServerIp+"5fun/login/sign";
        NetLinkerManager.Http_Post_JsonData(
        url,
        form, false,
        (JsonData s) =>
        {
            LoginSuccess(args_s[0]);

        });

    }

    public void ExitGame()
    {
        papa_pluginObject.Call("exitGame");
    }

    public void Init()
    {
    }

    public void Login()
    {
        papa_pluginObject.Call("login");
    }

    public void LoginFaile(string errStr)
    {

        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty);
    }

    public void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);

    }
    /// <summary>
    /// 创建角色的时候调用
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="uid"></param>
    public void CreatRole(string roleName, string uid)
    {
        string playArgs = uid + "|" + roleName;
        papa_pluginObject.Call("creatRole", playArgs);
        // enterGame follows creatRole with the same uid|roleName argument, so a new role is also
        // reported as entering the game.
        papa_pluginObject.Call("enterGame", playArgs);
    }
    /// <summary>
    /// 多渠道充值
    /// </summary>
    /// <param name="args">protect int Product_Id, protect string Product_Name, protect string Product_Price, protect string Product_Desc</param>
    public void Pay(params object[] args)
    {
         
        // The price is kept as given, with no scaling to hundredths.
        m_PluginPayVo = new PluginPayVo(args[0].ToString(), args[1].ToString(), args[2].ToString(), args[3].ToString());
        string cpOrderId = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        string callBackUrl = CurrentBundleVersion.webGameServerIp + "5fun/pay/callback";
        // The time comes from ServerTime rather than the device clock, as 14 digits from year to
        // second.
        string createTime = ServerTime.GetDateTimeNow().ToString("yyyyMMddHHmmss");//格式yyyyMMddHHmmss
        //price|subject|createtime|userId|roleName|callBackUrl|goods_id|goods_name|extra
        string playArg = m_PluginPayVo.Product_Price + "|女神驾到|" + createTime +"|" + GameMain.m_uid + "|"+GameMain.m_RoleData.Name + "|" + callBackUrl + "|" + m_PluginPayVo.Product_Id
        + "|" + m_PluginPayVo.Product_Name + "|" + cpOrderId;
        // Nine '|'-separated fields are sent in the order the comment above lists. The fifth is
        // GameMain.m_RoleData.Name, so role data must already be loaded, and the second is a fixed
        // subject literal.
        papa_pluginObject.Call("pay", playArg);
    }

    public void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    public void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty);
    }

    public void Signout(string args)
    {
    }
    /// <summary>
    /// 上传角色信息并且进入game的时候调用
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="uid"></param>
    public void UpLoadRoleInfo(string roleName, string uid)
    {
        string playArg = uid + "|" + roleName;
        // Unlike CreatRole, only enterGame is sent.
        papa_pluginObject.Call("enterGame", playArg);
    }
	protected override void OnAwake()
    {
        base.OnAwake();
        var parent_ = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "PAPAPlugin";
        transform.SetParent(parent_, false);
        // Unlike the wechat plugin below, this getInstance call is made without the object name.
        papa_pluginObject = new AndroidJavaClass("com.caldalio.belle.papa.PaPaPlugin").CallStatic<AndroidJavaObject>("getInstance");
        wechat_pluginObject = new AndroidJavaClass("com.caldalio.belle.wechat.WeChatPlugin").CallStatic<AndroidJavaObject>("getInstance",gameObject.name);
    }
}
