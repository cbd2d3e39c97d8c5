/*
 * Routes login, payment, role upload and exit to one channel plugin, chosen by the channel code
 * the Android activity reports. Each switch picks a plugin singleton by code, and any code not
 * listed falls through to the default plugin after the switch. Plugins report back through
 * DispatchLogin and Signout, which hand over to LoginCtr with the channel login mode. PluginPayVo
 * is the payment record that plugins keep between asking for a sign and receiving the server's
 * reply.
 */
using System;
using UnityEngine;
using Utility;

/// <summary>
/// Product_Price is a string; some plugins store it scaled by 100 rather than in yuan, as their Pay
/// methods show.
/// </summary>
public struct PluginPayVo
{
    /// <summary>
    /// 产品ID
    /// </summary>
    public string Product_Id;
    /// <summary>
    /// 产品名称
    /// </summary>
    public string Product_Name;
    /// <summary>
    /// 产品的价格，元为单位
    /// </summary>
    public string Product_Price;
    /// <summary>
    /// 产品描述
    /// </summary>
    public string Product_Desc;

    public PluginPayVo(string Product_Id, string  Product_Name, string  Product_Price, string  Product_Desc)
    {
        this.Product_Id = Product_Id;
        this.Product_Name = Product_Name;
        this.Product_Price = Product_Price;
        this.Product_Desc = Product_Desc;
    }
}

public class ChannelMgr : MonoSingletion<ChannelMgr>
{
    //渠道号
    private string m_CHANNEL = null;
    public string CHANNEL
    {
        get
        {
            // Read lazily from Java once and then cached, so the first read must happen on Android
            // with the activity running.
            if (m_CHANNEL == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                m_CHANNEL = jo.Call<string>("getChannelCode");
                Debug.Log("-------------当前渠道号：" + m_CHANNEL);
            }
            return m_CHANNEL;
        }
    }

    //游戏内部唯一标识
    private string m_UserID;
    public string UserID
    {
        get { return m_UserID; }
        set { m_UserID = value; }
    }


    protected override void OnAwake()
    {
        base.OnAwake();
        gameObject.name = "ChannelMgr";
    }

    #region 方法 初始化

    public void Init()
    {
        Debug.Log("----Init");
    }
    #endregion
    #region 方法 登录

    public void Login()
    {
        // Any code not matched here, including an unexpected one, reaches the default plugin
        // below; OFFICIAL skips native code entirely.
        switch (CHANNEL)
        {
            case "BILIBILI": BILIBILIPlugin.Instance.Login(); return;
            case "COOLPAD": COOLPADPlugin.Instance.Login(); return;
            case "DANGLE": DANGLEPlugin.Instance.Login(); return;
            case "GIONEE": GIONEEPlugin.Instance.Login(); return;
            case "HUAWEI": HUAWEIPlugin.Instance.Login(); return;
            case "LENOVO": LENOVOPlugin.Instance.Login(); return;
            case "MEIZU": MEIZUPlugin.Instance.Login(); return;
            case "OFFICIAL": OfficialLogin(); return;
            case "OPPO": OPPOPlugin.Instance.Login(); return;
            case "PAPA": PAPAPlugin.Instance.Login(); return;
            case "QIHOO": QIHOOPlugin.Instance.Login(); return;
            case "VIVO": VIVOPlugin.Instance.Login(); return;
            case "XIAOMI": XIAOMIPlugin.Instance.Login(); return;
        }
        ALIGAMEPlugin.Instance.Login();
    }

    //官方登录渠道 只需要通知登录界面显示 把账号密码给登录界面 不需要和原生代码交互
    void OfficialLogin()
    {
        // GetInt returns 0 when "loginMode" was never saved, so the mode defaults to whatever
        // value 0 maps to.
        LoginMode loginmode = (LoginMode)PlayerPrefs.GetInt("loginMode");
        //是本地账号模式  检查本地是否有缓存账号密码
        if (loginmode == LoginMode.account)
        {
            //有则直接login账号密码
            string account = PlayerPrefs.GetString("loginAccount");
            string passWord = PlayerPrefs.GetString("loginPassWord");
            // GetString returns an empty string for a missing key, so a missing entry also counts
            // as empty here.
            if (account.Equals(string.Empty) || passWord.Equals(string.Empty))
            {
                Debug.Log("本地缓存的账号或者密码为空！ account:" + account);
                loginmode = LoginMode.visitor;
                //没有则设为游客模式
            }
            else
            {
                LoginCtr.SetAccountPassword(LoginMode.account, account, passWord);
                LoginCtr.LoginAccount();
                return;
            }
        }
        // Also reached after the fallback above, so a saved account with an empty field logs in as
        // a visitor.
        if (loginmode != LoginMode.account)
        {
            LoginCtr.SetAccountPassword(LoginMode.visitor, null, null);
            LoginCtr.LoginAccount();
            return;
        }
    }
    #endregion

    #region 检测充值回调
    public void CheckPay()
    {
    }
    #endregion

    #region 渠道登录成功延伸方法

    /// <summary>
    /// 渠道登录成功延伸方法
    /// </summary>
    /// <returns></returns>
    public void DispatchLogin(string pid)
    {
        // If channel initialisation failed, nothing is dispatched and the login screen stays.
        if (!LoginMain.m_InitSuccess)
        {
            //如果渠道初始化失败则返回界面显示
            return;
        }

        Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.ChannelLogin, new object[] { true });

        // The channel id is stored before LoginAccount so that it is already in place when the
        // channel login starts.
        m_UserID = pid;
        LoginCtr.SetAccountPassword(LoginMode.channel, null, null);
        LoginCtr.LoginAccount();
    }
    #endregion

    #region 方法 充值

    public void Pay(string Product_Id = "1", string Role_Id = "123456", string EXT = "test", string Product_Name = "10元宝", string Product_Price = "1", string Product_Count = "1", string Product_Desc = "", string Coin_Name = "元宝", string Coin_Rate = "10", string Role_Name = "test", string Role_Grade = "1", string Role_Balance = "1", string Vip_Level = "1", string Party_Name = "test", string Server_Id = "1", string Server_Name = "test")
    {
        // An empty description falls back to the product name, for example "10元宝".
        if (string.IsNullOrEmpty(Product_Desc))
            Product_Desc = Product_Name;

        switch (CHANNEL)
        {
            case "BILIBILI": BILIBILIPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "COOLPAD": COOLPADPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            // This channel takes a different argument order: price, role id, product id, name,
            // then GameMain.m_uid.
            case "DANGLE": DANGLEPlugin.Instance.Pay(Product_Price, Role_Id, Product_Id, Product_Name, GameMain.m_uid); return;
            case "GIONEE": GIONEEPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "HUAWEI": HUAWEIPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "LENOVO": LENOVOPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "MEIZU": MEIZUPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "OFFICIAL": OFFICIALPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "OPPO": OPPOPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "PAPA": PAPAPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "QIHOO": QIHOOPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "VIVO": VIVOPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
            case "XIAOMI": XIAOMIPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc); return;
        }
        ALIGAMEPlugin.Instance.Pay(Product_Id, Product_Name, Product_Price, Product_Desc);
    }
    #endregion

    #region 方法 提交角色信息（作用角色信息）

    /// <summary>
    /// 渠道根据接入条件可以上传接口
    /// </summary>
    public void UpLoadRoleInfo()
    {
        // Nothing is uploaded without a role name.
        if (string.IsNullOrEmpty(GameMain.m_RoleData.Name))
            return;

        string roleName = GameMain.m_RoleData.Name;
        string uid = GameMain.m_RoleData.Uid.ToString();
        Debug.Log("----roleName:" + roleName + "----uid:" + uid);
        switch (CHANNEL)
        {
            case "BILIBILI": BILIBILIPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "COOLPAD": COOLPADPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            // Event type "1" and level "1" are fixed here.
            case "DANGLE": DANGLEPlugin.Instance.UpLoadRoleInfo("1", uid, roleName, "1"); return;
            case "GIONEE": GIONEEPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "LENOVO": LENOVOPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "MEIZU": MEIZUPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "OFFICIAL": OFFICIALPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "OPPO": OPPOPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            case "PAPA": PAPAPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            // Passes "enterServer", the role name, the uid, "1" and the role's Gem count.
            case "QIHOO": QIHOOPlugin.Instance.UpLoadRoleInfo("enterServer", roleName, uid, "1", GameMain.m_RoleData.Gem.ToString()); return;
            case "VIVO": VIVOPlugin.Instance.UpLoadRoleInfo(roleName, uid); return;
            // These channels get no role upload, and the default plugin below is not reached.
            case "HUAWEI": case "XIAOMI": return;
        }
        ALIGAMEPlugin.Instance.UpLoadRoleInfo(roleName, uid);
    }
    //提交角色创建
    public void CreatRoleUpLoadRoleInfo()
    {
        string roleName = GameMain.m_RoleData.Name;
        string uid = GameMain.m_RoleData.Uid.ToString();
    }

    //角色升级提交
    public void LevelUpRoleUpLoadRoleInfo()
    {
        string roleName = GameMain.m_RoleData.Name;
        string uid = GameMain.m_RoleData.Uid.ToString();
    }
    //退出游戏提交
    public void ExitGameUpLoadRoleInfo()
    {
        if (string.IsNullOrEmpty(GameMain.m_RoleData.Name))
            return;

        string roleName = GameMain.m_RoleData.Name;
        string uid = GameMain.m_RoleData.Uid.ToString();
    }

    #endregion

    #region 方法 退出游戏
    public void ExitGame()
    {
        switch (CHANNEL)
        {
            case "COOLPAD": COOLPADPlugin.Instance.ExitGame(); return;
            case "DANGLE": DANGLEPlugin.Instance.ExitGame(); return;
            case "GIONEE": GIONEEPlugin.Instance.ExitGame(); return;
            case "LENOVO": LENOVOPlugin.Instance.ExitGame(); return;
            case "MEIZU": MEIZUPlugin.Instance.ExitGame(); return;
            case "OFFICIAL": OFFICIALPlugin.Instance.ExitGame(); return;
            case "OPPO": OPPOPlugin.Instance.ExitGame(); return;
            case "PAPA": PAPAPlugin.Instance.ExitGame(); return;
            case "QIHOO": QIHOOPlugin.Instance.ExitGame(); return;
            case "VIVO": VIVOPlugin.Instance.ExitGame(); return;
            // These three codes return without making any exit call.
            case "BILIBILI": case "HUAWEI": case "XIAOMI": return;
        }
        ALIGAMEPlugin.Instance.ExitGame();
    }

    #endregion

    #region 方法 注销用户

    public void Signout(string user_id = "")
    {
        // Reloads the login flow and, once that finishes, re-dispatches login only if a user id
        // was given. The plugins in this document call Signout with no argument, so for them it
        // only reloads.
        WeakNetWork.instance.LoadLogin(delegate ()
        {
            if (!string.IsNullOrEmpty(user_id))
            {
                DispatchLogin(user_id);
            }
        });
    }
    #endregion

    #region 方法 分享

    public void Shell(ShareType mShareType, string path, string title, string text, string url)
    {
    }
    #endregion

    #region 检查是否支持某功能

    /// <summary>
    /// 检查分享是否支持
    /// </summary>
    /// <returns></returns>
    public bool CheckSupportShare()
    {
        // Always returns false; CheckChannelSplashAnim does the same.
        bool flag = false;

        return flag;
    }

    /// <summary>
    /// 检查是否支持启动动画
    /// </summary>
    /// <returns></returns>
    public bool CheckChannelSplashAnim()
    {
        bool flag = false;

        return flag;
    }
    #endregion
}
