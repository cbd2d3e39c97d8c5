using ProtocolBuffer;

/// <summary>The TCP connection to the game server.</summary>
public class ClientNetwork
{
    public delegate void NetCallback(byte[] buffer);

    public event DELE_VOID onConnectSuccess;
    public event DELE_VOID onConnectFail;
    public event DELE_VOID onConnectClose;

    public void Connect(string ip, int port)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public void DisConnect()
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public void Send(IExtensible packet, int main, int sub, bool isWait = false)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public void RegisterCmd(NetCallback callback, int main, int sub)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }
}
