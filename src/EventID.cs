/// <summary>Game-wide events sent through Utility.EventManager.</summary>
public enum EventID
{
    ChannelLogin,
    ReturnMain,
    AdShow,
    ShopBuyFinish,
    SocketConnectSuccess,
}
