// Stand-in for the game's web game server: the wardrobe's vouchers and clothes counts, and the
// activation codes (all signed).
using System.Collections.Generic;
using System.Linq;
using LitJson;

public partial class GameServer
{
    void AddCloth()
    {
        On("dessert/voucher", req =>
        {
            CheckSign(req);
            return Json("count", State.Vouchers);
        });
        // owned: suits with at least one set; total: all suits
        On("user/clothes/quantity", req =>
        {
            CheckSign(req);
            return Quantity(State.Suits);
        });
        // One NPC's count, the suit she wears and each of her suits' pieces and sets.
        On("user/npc/clothes/quantity/", req =>
        {
            CheckSign(req);
            int npc;
            if (!int.TryParse(req.Field("npc_id"), out npc) || !State.NpcWear.ContainsKey(npc))
                throw new RouteError(2001, "no such npc");
            List<State.Suit> suits = State.Suits.Where(s => s.Npc == npc).ToList();
            JsonData clothes = new JsonData();
            clothes.SetJsonType(JsonType.Array);
            foreach (State.Suit s in suits)
                clothes.Add(Json("id", s.Id, "own_piece", s.OwnPiece, "total_piece", s.TotalPiece,
                    "can_get", s.CanGet, "count", s.Count, "sp_event", s.SpEvent));
            JsonData data = Quantity(suits);
            data["wear"] = State.NpcWear[npc];
            data["clothes"] = clothes;
            return data;
        });
        // The items a valid, unused code gives: [{"itemid":..,"count":..}, ...]. 抽卡券 (901) add to
        // the vouchers, 钻石 (904) to the role's gems; no code's item is gold or names a suit.
        On("steam/activity_code/use", req =>
        {
            State.Role role = State.Roles[CheckSign(req)];
            string code = req.Field("activity_code");
            int[] items;
            if (code == null || !State.ActivityCodes.TryGetValue(code, out items))
                throw new RouteError(3001, "激活码无效");
            if (!State.UsedCodes.Add(code))
                throw new RouteError(3002, "激活码已使用");
            JsonData data = new JsonData();
            data.SetJsonType(JsonType.Array);
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                data.Add(Json("itemid", items[i], "count", items[i + 1]));
                if (items[i] == 901) State.Vouchers += items[i + 1];
                if (items[i] == 904) role.Gem += items[i + 1];
            }
            return data;
        });
    }

    static JsonData Quantity(List<State.Suit> suits)
    {
        return Json("owned", suits.Count(s => s.Count > 0), "total", suits.Count);
    }
}
