// Stand-in for the game server's sign-in (5/1): type 0 is the day's sign-in, once a day; type 1,
// after an advert, signs too. Each signs the next of the calendar's seven days and sets the day
// signed; the reply carries the role's sign-in state (result 1: refused, state unchanged).
using ProtoSignIn;

public partial class GameServer
{
    const int SignInDays = 7;

    void AddSignIn()
    {
        On(5, 1, (session, packet) =>
        {
            CTS_SignIn sign = Read<CTS_SignIn>(packet);
            State.Role role = State.Roles[session.Uid];
            bool ok = role.SigninCount < SignInDays && (sign.type == 1 || role.SigninActivity == 0);
            if (ok)
            {
                role.SigninActivity = 1;
                role.SigninCount++;
            }
            Record("sign-in type " + sign.type + " uid " + role.Uid + (ok ? ": day " + role.SigninCount : ": refused"));
            session.Send(new STC_SignIn { result = (byte)(ok ? 0 : 1), type = sign.type, signin_activity = role.SigninActivity, signin_count = role.SigninCount }, 5, 1);
        });
    }
}
