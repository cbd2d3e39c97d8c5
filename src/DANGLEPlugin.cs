/*
 * Talks to an Android channel SDK through the current activity and guards most calls against a
 * missing activity. Login passes zone and role defaults to the SDK; LoginCheck then receives
 * "umid|token", verifies both with the game server and reports umid as the login id. Pay builds a
 * form with GetSign, which also stores the order id, price, product and ext in fields. It posts
 * that form for a server sign, and the reply calls PayMent with the stored fields. Those fields
 * are shared between the request and the asynchronous reply, so a second Pay before the reply
 * overwrites them.
 */
using System;
using UnityEngine;
using LitJson;

/*
CallLandStatus：登录响应
CallParam：登录响应参数
UMID：用户统一ID
Token：令牌
cpOrder ：Cp自身的订单号
ext：透传参数.  逻辑简写为 uid + playerId + "_" + 商品id +"_"+ 商品名称;如上所示相加
money：支付钱的信息
rolID：用户信息
notifyURL：支付回调的URL
cpSign：签名
 */
public class DANGLEPlugin : MonoSingletion<DANGLEPlugin>
{
    /// <summary>
    /// Null if OnAwake has not run; the guarded methods then do nothing or return an empty string.
    /// </summary>
    private AndroidJavaObject activity;

    //渠道后台生产的订单号（交易号）
    String str_TransNo;

    //透传参数
    String str_ext;

    //支付的钱
    String str_money;

    //角色id
    String str_roleId;

    //物品id号
    String str_productId;

    //物品名称
    String str_prdouctName;

    //渠道号(登陆后才会产生值)为uid
    string umid = string.Empty;

    //登陆过后自身SDK会产生umid 值 在自身生产订单的时候使用
    String str_umid;

    protected override void OnAwake()
    {
        base.OnAwake();
        Transform parent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "DANGLEPlugin";
        transform.SetParent(parent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    #region 退出游戏
    public void ExitGame()
    {
        activity.Call("exitGame");
    }
    #endregion

    #region 登陆游戏
    /// <summary>
    /// These default zone and role values are sent whenever the caller passes none, as
    /// ChannelMgr.Login does.
    /// </summary>
    public void Login(string zoneId = "1", string zoneName = "001", string roleId = "1", string roleName = "001")
    {
        if (activity != null)
        {
            activity.Call("Login", zoneId, zoneName, roleId, roleName);
        }
    }
    #endregion

    #region 支付接口
    public void PayMent(float money, string proudctId, string proudctName, string cpSign, string ext, string transno)
    {
        if (activity != null)
        {
            // money is passed to Java as a float.
            activity.Call("PayMent", money, proudctId, proudctName, cpSign, ext, transno);
        }


    }
    #endregion

    #region 获取交易号
    public string GetTransNo()
    {
        if (activity != null)
        {
            // Invoked as a static Java method through the activity object.
            return activity.CallStatic<string>("getRandString");
        }
        return string.Empty;
    }
    #endregion

    #region 获取UID 也就是渠道号
    public string GetUID()
    {
        if (activity != null)
        {
            // Read from the SDK on every call, not from the umid field set at login.
            return activity.Call<string>("GetTheUid");
        }
        return string.Empty;
    }
    #endregion

    #region 上传游戏信息  要求在SurfaceView 加载完成后才进行调用
    /// <summary>
    /// 角色事件提交 
    /// </summary>
    /// <param name="eventType">1=登录游戏,2=角色创建,3=角色升级,4=退出游戏</param>
    /// <param name="roleId">角色ID（不能过长）</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="level">角色等级</param>
    public void UpLoadRoleInfo(string eventType, string roleId, string roleName, string level)
    {
        Debug.Log("------eventType:" + eventType);
        if (activity != null)
        {
            activity.Call("SubmitLogin", eventType, roleId, roleName, level);
        }
    }
    #endregion

    #region 获取支付平台的签名
    /// <summary>
    /// As a side effect, fills the order fields that the reply in Pay reads later.
    /// </summary>
    public WWWForm GetSign(string money, string roleId, string proudctId, string proudctName, string uid)
    {
        str_TransNo = GetTransNo();
        str_money = money;
        str_roleId = uid;
        str_productId = proudctId;
        str_prdouctName = proudctName;
        // For example, uid "1001", product "3" and name "60元宝" give "1001_3_60元宝".
        str_ext = uid + "_" + str_productId + "_" + str_prdouctName;
        WWWForm from = new WWWForm();
        from.AddField("cpOrder", str_TransNo);
        from.AddField("ext", str_ext);
        from.AddField("money", str_money);
        from.AddField("roleId", str_roleId);
        from.AddField("umid", GetUID());
        return from;
    }
    #endregion

    #region 发起支付
    public void Pay(string money, string roleId, string proudctId, string proudctName, string uid)
    {   //步骤 生产订单号->获取cpSigan(MD5地区第一次用到的uid)->SDK传给第三方的支付平台中（强调：该方法要求UID值必须有）
        WWWForm from = GetSign(money, roleId, proudctId, proudctName, uid);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "dangle/pay/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            PayMent((float)Convert.ToDouble(money), str_productId, str_prdouctName, s["data"]["sign"].ToString(), str_ext, str_TransNo);
        });

    }
    #endregion
    #region 支付回调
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

    #region 登陆服务器验证
    public void LoginCheck(string mes)
    {
        // Needs at least two '|' fields; with fewer, list[1] throws.
        string[] list = mes.Split('|');//0:umid会用   1:token=session
        umid = list[0];
        string Token = list[1];
        Debug.Log("-----umid:" + umid);
        WWWForm from = new WWWForm();
        from.AddField("token", Token);
        from.AddField("umid", umid);
        string url = StringPool.StringConcat(CurrentBundleVersion.webGameServerIp, "dangle/login/sign");
        NetLinkerManager.Http_Post_JsonData(url, from, false, (s) =>
        {
            // umid is read from the field when the reply arrives, so a later LoginCheck before
            // then changes which id is reported.
            LoginSuccess(umid);
        });
    }

    //登陆成功
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        ChannelMgr.Instance.DispatchLogin(pid);
    }
    #endregion

    #region SDK 登陆失败回调
    void LoginFaile(string errStr)
    {
        // Empty or null error text is replaced by a default message.
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty);
    }
    #endregion

    #region SDK 执行登出回调方法
    void Signout(string args)
    {
        // Calls Signout with no user id, so ChannelMgr reloads login without re-dispatching it.
        ChannelMgr.Instance.Signout();
    }

    #endregion
}
