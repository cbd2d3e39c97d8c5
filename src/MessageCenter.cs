/// <summary>Hands messages raised on other threads to game code on the main thread.</summary>
public class MessageCenter : MonoSingletion<MessageCenter>
{
    public void EnterSpecialMsg(int id, object data)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public void AddParseMessageCallback(int id, OptionalSingleParams callback)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }

    public void ReleaseParseMessageCallback(int id)
    {
        throw new System.NotImplementedException("Socket login, heartbeat and reconnect: ClientNetwork, MessageCenter, LoginCtr, WeakNetWork, NetSystem");
    }
}
