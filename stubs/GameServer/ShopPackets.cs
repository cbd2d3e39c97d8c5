// Stand-in for the game server's shop: the answer to CTS_ShopBuy (4/1), priced from the same
// catalogue the game shows (StreamingAssets/Shop/shop_china.json beside the program). An item paid
// in gold (金币) or gems (宝石) is bought when the balance covers its price; it gives the "gold" or
// "gem" its catalogue entry names. The last menu is for members (Money not 0) only. Cash items and
// timed bundles are paid through the channel, never over the socket.
using LitJson;
using ProtoShop;

public partial class GameServer
{
    void AddShop()
    {
        JsonData menus = GameData("Shop/shop_china.json");
        On(4, 1, (session, packet) =>
        {
            CTS_ShopBuy buy = Read<CTS_ShopBuy>(packet);
            State.Role role = State.Roles[session.Uid];
            string refused = null;
            JsonData item = null;
            if (buy.menu_index >= menus.Count || buy.item_index >= menus[buy.menu_index]["items"].Count)
                refused = "no such item";
            else if (buy.menu_index == menus.Count - 1 && role.Money == 0)
                refused = "members only";
            else
                item = menus[buy.menu_index]["items"][buy.item_index];
            string unit = item != null && item.Keys.Contains("unit") ? (string)item["unit"] : null;
            int price = item != null ? (int)(double)item["price"] : 0;
            if (item != null && unit != "金币" && unit != "宝石")
                refused = "not sold for gold or gems";
            else if (unit == "金币" && role.Gold < price || unit == "宝石" && role.Gem < price)
                refused = "too little " + unit;
            if (refused == null)
            {
                if (unit == "金币") role.Gold -= price; else role.Gem -= price;
                if (item.Keys.Contains("gold")) role.Gold += (int)item["gold"];
                if (item.Keys.Contains("gem")) role.Gem += (int)item["gem"];
            }
            var reply = new STC_ShopBuy { result = (byte)(refused == null ? 0 : 1), gold = role.Gold, gem = role.Gem };
            reply.shop_list.AddRange(role.ShopList);
            Record("shop buy menu " + buy.menu_index + " item " + buy.item_index + (refused == null
                ? ": " + price + unit + ", gold " + role.Gold + " gem " + role.Gem : ": refused, " + refused));
            session.Send(reply, 4, 1);
        });
    }
}
