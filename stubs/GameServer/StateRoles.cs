// Stand-in for the game server: its roles, by uid. The ticket a login hands out is the one source
// of truth for uid -> ticket (the socket's reconnect login and the web servers' sign both read it).
// Tickets stay below 2^31, as the game keeps them in an int PlayerPref.
using System;
using System.Collections.Generic;

public partial class State
{
    /// <summary>A role: what the login reply carries, and how it logged in.</summary>
    public class Role
    {
        public uint Uid;
        public uint Ticket;
        public string Name;
        public string Account = string.Empty, Password = string.Empty;
        public string Channel = string.Empty, ChannelUid = string.Empty;
        public int Gold = 2000, Gem = 100;
        /// <summary>One slot per limited bundle, 1 while it can still be bought.</summary>
        public List<byte> ShopList = new List<byte> { 1, 1, 1, 1, 1, 1 };
        public byte Money, Head = 1, SigninActivity, SigninCount, Newbie;
        /// <summary>The one girl the role knows, and the day reached with her.</summary>
        public byte GirlId = 1;
        public string GirlName = "小雪";
        public int GirlDay = 1;
        /// <summary>The girl's friend-circle posts, choose 0 while no reply is chosen.</summary>
        public List<byte> GirlPosts = new List<byte> { 0, 0, 0 };
    }

    public readonly Dictionary<uint, Role> Roles = new Dictionary<uint, Role>();
    uint m_NextUid = 10001;
    readonly Random m_Random = new Random();

    public Role NewRole(string name)
    {
        var role = new Role { Uid = m_NextUid++, Ticket = (uint)m_Random.Next(100000, int.MaxValue) };
        role.Name = name + role.Uid;
        Roles.Add(role.Uid, role);
        return role;
    }
}
