public enum LoginMode
{
    visitor,
    account,
    channel,
}

/// <summary>Logs in to the game server.</summary>
public static class LoginCtr
{
    public static void SetAccountPassword(LoginMode mode, string account, string password)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public static void LoginAccount()
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }
}
