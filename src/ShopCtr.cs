using ProtoShop;
using ProtocolBuffer;
using MySendMessage;
using Utility;

/// <summary>
/// 商城购买返回: the server's answer to CTS_ShopBuy carries the role's balances and limited-bundle
/// slots after the purchase. They go into the role (the Gold and Gem setters raise Gold_Event and
/// Gem_Event for the balance labels), then ShopBuyFinish lets the bundle cells refresh.
/// </summary>
public static class ShopCtr
{
    public static void Register()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnShopBuyReturn, (byte)eCGC_MESSAGE.CTS_SHOP_BUY, 1);
    }

    static void OnShopBuyReturn(byte[] buffer)
    {
        STC_ShopBuy reply = new STC_ShopBuy();
        Serializer.Deserialize(reply, buffer, 4);
        if (reply.result != 0)
        {
            LogManager.LogWarning("购买失败 result:", reply.result);
            return;
        }
        GameMain.m_RoleData.Shop_List = reply.shop_list;
        GameMain.m_RoleData.Gold = reply.gold;
        GameMain.m_RoleData.Gem = reply.gem;
        Singleton<EventManager>.Instance.DispatchEvent(EventID.ShopBuyFinish);
    }
}
