// Stand-in for the game server's socket side: login (2/1) in every mode, and the heartbeat (2/0),
// answered with an empty packet on 2/13.
using System.Linq;
using ProtoLogin;

public partial class GameServer
{
    void AddLogin()
    {
        On(2, 1, (session, packet) =>
        {
            CTS_Login login = Read<CTS_Login>(packet);
            State.Role role = null;
            State.Role known;
            switch (login.mode)
            {
                case 0: // visitor: a new role
                    role = State.NewRole("游客");
                    break;
                case 1: // reconnect with the uid and ticket of an earlier login
                    if (State.Roles.TryGetValue(login.uid, out known) && known.Ticket == login.ticket) role = known;
                    break;
                case 2: // account: the account's role (made at its first login) if the password fits
                    role = State.Roles.Values.FirstOrDefault(r => r.Account == login.channel_uid && login.channel_uid.Length > 0);
                    if (role == null && login.channel_uid.Length > 0)
                    {
                        role = State.NewRole(login.channel_uid + "_");
                        role.Account = login.channel_uid;
                        role.Password = login.password;
                    }
                    else if (role != null && role.Password != login.password) role = null;
                    break;
                case 3: // channel: the role of that channel user, made at its first login
                    role = State.Roles.Values.FirstOrDefault(r => r.Channel == login.channel && r.ChannelUid == login.channel_uid);
                    if (role == null && login.channel_uid.Length > 0)
                    {
                        role = State.NewRole("玩家");
                        role.Channel = login.channel;
                        role.ChannelUid = login.channel_uid;
                    }
                    break;
            }
            var reply = new STC_Login { result = (byte)(role == null ? 1 : 0) };
            if (role != null)
            {
                session.Uid = role.Uid;
                reply.uid = role.Uid;
                reply.ticket = role.Ticket;
                reply.role.Name = role.Name;
                reply.role.Uid = role.Uid;
                reply.role.Gold = role.Gold;
                reply.role.Gem = role.Gem;
                reply.role.Shop_List.AddRange(role.ShopList);
                reply.role.BinaryData = new RoleBinaryData { Money = role.Money, Head = role.Head, SigninActivity = role.SigninActivity, SigninCount = role.SigninCount, Newbie = role.Newbie };
                reply.girls.Add(new GirlInfo { Id = role.GirlId, Name = role.GirlName, Day = role.GirlDay });
                foreach (byte choose in role.GirlPosts) reply.girlBinary.Girl_pylist.Add(new GirlPY { choose = choose });
            }
            Record("login mode " + login.mode + (login.channel.Length > 0 ? " channel " + login.channel : string.Empty)
                + (login.channel_uid.Length > 0 ? " user " + login.channel_uid : string.Empty) + (login.uid != 0 ? " uid " + login.uid : string.Empty)
                + (role == null ? ": refused" : ": role " + role.Uid + " " + role.Name));
            session.Send(reply, 2, 1);
        });
        On(2, 0, (session, packet) => session.Send(new CTS_Heartbeat(), 2, 13));
    }
}
