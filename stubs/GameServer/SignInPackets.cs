// Stand-in for the game server's sign-in (5/1): type 0 is the day's sign-in, once a day; type 1,
// after an advert, signs too. Each signs the next of the calendar's days (the table the game shows,
// StreamingAssets/Sign/sign.json beside the program), sets the day signed and adds that day's
// reward: gold, gems, or a clothes card to the draw vouchers. The reply carries the role's sign-in
// state and balances (result 1: refused, nothing changed).
using LitJson;
using ProtoSignIn;

public partial class GameServer
{
    void AddSignIn()
    {
        JsonData days = GameData("Sign/sign.json");
        On(5, 1, (session, packet) =>
        {
            CTS_SignIn sign = Read<CTS_SignIn>(packet);
            State.Role role = State.Roles[session.Uid];
            bool ok = role.SigninCount < days.Count && (sign.type == 1 || role.SigninActivity == 0);
            if (ok)
            {
                role.SigninActivity = 1;
                role.SigninCount++;
                string icon = (string)days[role.SigninCount - 1]["icon"];
                int count = (int)days[role.SigninCount - 1]["count"];
                if (icon == "Sign/Gold") role.Gold += count;
                else if (icon == "Sign/Gem") role.Gem += count;
                else if (icon == "Sign/ClothCard") State.Vouchers += count;
            }
            Record("sign-in type " + sign.type + " uid " + role.Uid + (ok ? ": day " + role.SigninCount : ": refused")
                + ", gold " + role.Gold + " gem " + role.Gem + " vouchers " + State.Vouchers);
            session.Send(new STC_SignIn { result = (byte)(ok ? 0 : 1), type = sign.type, signin_activity = role.SigninActivity,
                signin_count = role.SigninCount, gold = role.Gold, gem = role.Gem }, 5, 1);
        });
    }
}
