// Stand-in for the game server: the newbie guide's saves (3/16, no reply). The step is kept on the
// role, so the next login's reply (RoleBinaryData.Newbie) resumes the guide from it.
using ProtoMain;

public partial class GameServer
{
    void AddGuide()
    {
        On(3, 16, (session, packet) =>
        {
            CTS_SaveNewbie save = Read<CTS_SaveNewbie>(packet);
            State.Role role;
            if (State.Roles.TryGetValue(session.Uid, out role))
                role.Newbie = save.value;
            Record("newbie step " + save.value + " saved for uid " + session.Uid);
        });
    }
}
