using System.Collections.Generic;
using ProtocolBuffer;

/// <summary>Shop messages, main command MySendMessage.eCGC_MESSAGE.CTS_SHOP_BUY.</summary>
namespace ProtoShop
{
    /// <summary>Client to server, sub 1: buy item item_index of catalogue menu menu_index.</summary>
    public class CTS_ShopBuy : IExtensible
    {
        public byte menu_index;
        public byte item_index;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref menu_index);
            ar.DoSomething(ref item_index);
        }
    }

    /// <summary>Server to client, sub 1: result 0 is success, then the role's balances and limited-bundle slots.</summary>
    public class STC_ShopBuy : IExtensible
    {
        public byte result;
        public int gold;
        public int gem;
        public List<byte> shop_list = new List<byte>();

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref result);
            ar.DoSomething(ref gold);
            ar.DoSomething(ref gem);
            ushort count = (ushort)shop_list.Count;
            ar.DoSomething(ref count);
            while (shop_list.Count < count)
                shop_list.Add(0);
            for (int i = 0; i < count; i++)
            {
                byte slot = shop_list[i];
                ar.DoSomething(ref slot);
                shop_list[i] = slot;
            }
        }
    }
}
