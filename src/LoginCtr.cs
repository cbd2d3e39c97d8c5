using ProtoLogin;
using ProtocolBuffer;
using UnityEngine;
using Utility;

public enum LoginMode
{
    visitor,
    account,
    channel,
}

/// <summary>
/// 登录控制: connects to the game server and sends CTS_Login (2/1) for the mode set. The login
/// reply, also the one to WeakNetWork's reconnect login, keeps the role and the uid and ticket
/// that reconnecting and the HTTP sign read, starts the heartbeat, dispatches SocketConnectSuccess
/// and, from the login screen, enters the main screen.
/// </summary>
public static class LoginCtr
{
    static LoginMode m_LoginMode;
    static string m_Account;
    static string m_Password;

    public static void SetAccountPassword(LoginMode mode, string account, string password)
    {
        m_LoginMode = mode;
        m_Account = account;
        m_Password = password;
    }

    public static void LoginAccount()
    {
        ClientNetwork net = Singleton<ClientNetwork>.Instance;
        net.RegisterCmd(OnLoginReturn, 2, 1);
        // The connection events are taken for this login only; a reconnect sends its own login.
        ReleaseConnectEvents();
        net.onConnectSuccess += OnConnectSuccess;
        net.onConnectFail += OnConnectFail;
        net.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport);
    }

    static void ReleaseConnectEvents()
    {
        Singleton<ClientNetwork>.Instance.onConnectSuccess -= OnConnectSuccess;
        Singleton<ClientNetwork>.Instance.onConnectFail -= OnConnectFail;
    }

    static void OnConnectSuccess()
    {
        ReleaseConnectEvents();
        CTS_Login packet = new CTS_Login();
        packet.version = CurrentBundleVersion.Bundle;
        // mode: 0 visitor, 2 account, 3 channel (1 is the reconnect with the saved uid and ticket)
        switch (m_LoginMode)
        {
            case LoginMode.visitor:
                packet.mode = 0;
                break;
            case LoginMode.account:
                packet.mode = 2;
                packet.channel_uid = m_Account;
                packet.password = m_Password;
                break;
            case LoginMode.channel:
                packet.mode = 3;
                packet.channel = ChannelMgr.Instance.CHANNEL;
                packet.channel_uid = ChannelMgr.Instance.UserID;
                break;
        }
        Singleton<ClientNetwork>.Instance.Send(packet, 2, 1, false);
    }

    static void OnConnectFail()
    {
        ReleaseConnectEvents();
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "连接服务器失败,请检查网络！", string.Empty);
    }

    static void OnLoginReturn(byte[] buffer)
    {
        STC_Login reply = new STC_Login();
        Serializer.Deserialize(reply, buffer, 4);
        if (reply.result != 0)
        {
            LogManager.LogError("登录失败 result:", reply.result);
            Singleton<ClientNetwork>.Instance.DisConnect();
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "登录失败,请检查重试！", string.Empty);
            return;
        }
        // The role object is kept, so listeners of Gold_Event and Gem_Event stay subscribed.
        RoleData role = GameMain.m_RoleData;
        role.Name = reply.role.Name;
        role.Uid = reply.role.Uid;
        role.Shop_List = reply.role.Shop_List;
        role.BinaryData = reply.role.BinaryData;
        role.Gold = reply.role.Gold;
        role.Gem = reply.role.Gem;
        GameMain.m_GirlInfo.Clear();
        GameMain.m_GirlInfo.AddRange(reply.girls);
        GameMain.m_GirlBinaryData = reply.girlBinary;
        GameMain.m_uid = reply.uid.ToString();
        PlayerPrefs.SetInt("uid", (int)reply.uid);
        PlayerPrefs.SetInt("ticket", (int)reply.ticket);
        // How this role logged in: the settings show the visitor's parts, the official login reads it.
        PlayerPrefs.SetInt("loginMode", (int)m_LoginMode);
        PlayerPrefs.Save();
        // 提交角色信息: the filled role goes to the channel
        ChannelMgr.Instance.UpLoadRoleInfo();
        WeakNetWork.instance.StartHeartBeat();
        Singleton<EventManager>.Instance.DispatchEvent(EventID.SocketConnectSuccess);
        if (GameObject.FindObjectOfType<LoginMain>() != null)
        {
            GameMain.Instance.EnterMain();
        }
    }
}
