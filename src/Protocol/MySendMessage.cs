/// <summary>Main command numbers of the game server's feature messages.</summary>
namespace MySendMessage
{
    public enum eCGC_MESSAGE
    {
        CTS_SHOP_BUY = 4,
        CTS_SIGNIN = 5,
    }
}
