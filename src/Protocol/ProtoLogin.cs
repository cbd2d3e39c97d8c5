using System.Collections.Generic;
using ProtocolBuffer;

/// <summary>Login messages (main command 2) and the role data the login reply carries.</summary>
namespace ProtoLogin
{
    /// <summary>Client to server, 2/1. mode: 0 visitor, 1 saved uid and ticket (reconnect), 2 account, 3 channel.</summary>
    public class CTS_Login : IExtensible
    {
        public byte mode;
        public string channel = string.Empty;
        public string channel_uid = string.Empty;
        public uint uid;
        public uint ticket;
        public string version = string.Empty;
        public string password = string.Empty;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref mode);
            ar.DoSomething(ref channel);
            ar.DoSomething(ref channel_uid);
            ar.DoSomething(ref uid);
            ar.DoSomething(ref ticket);
            ar.DoSomething(ref version);
            ar.DoSomething(ref password);
        }
    }

    /// <summary>Server to client, 2/1. result 0 is success; then the uid and ticket to keep, the role and its girls.</summary>
    public class STC_Login : IExtensible
    {
        public byte result;
        public uint uid;
        public uint ticket;
        public RoleData role = new RoleData();
        public List<GirlInfo> girls = new List<GirlInfo>();
        public GirlBinaryData girlBinary = new GirlBinaryData();

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref result);
            ar.DoSomething(ref uid);
            ar.DoSomething(ref ticket);
            ar.DoSomething(role);
            ushort count = (ushort)girls.Count;
            ar.DoSomething(ref count);
            while (girls.Count < count)
                girls.Add(new GirlInfo());
            for (int i = 0; i < count; i++)
                ar.DoSomething(girls[i]);
            ar.DoSomething(girlBinary);
        }
    }

    /// <summary>Client to server, 2/0; the server answers with an empty packet on 2/13.</summary>
    public class CTS_Heartbeat : IExtensible
    {
        public void Serialize(IArchive ar)
        {
        }
    }

    /// <summary>
    /// The role. Gold and Gem raise Gold_Event and Gem_Event when set; Shop_List holds one slot per
    /// limited bundle (1 while it can still be bought).
    /// </summary>
    public class RoleData : IExtensible
    {
        public string Name = string.Empty;
        public uint Uid;
        private int m_Gold;
        private int m_Gem;
        public List<byte> Shop_List = new List<byte>();
        public RoleBinaryData BinaryData = new RoleBinaryData();
        public event DELE_VOID Gold_Event;
        public event DELE_VOID Gem_Event;

        public int Gold
        {
            get { return m_Gold; }
            set
            {
                m_Gold = value;
                if (Gold_Event != null)
                    Gold_Event();
            }
        }

        public int Gem
        {
            get { return m_Gem; }
            set
            {
                m_Gem = value;
                if (Gem_Event != null)
                    Gem_Event();
            }
        }

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref Name);
            ar.DoSomething(ref Uid);
            ar.DoSomething(ref m_Gold);
            ar.DoSomething(ref m_Gem);
            ushort count = (ushort)Shop_List.Count;
            ar.DoSomething(ref count);
            while (Shop_List.Count < count)
                Shop_List.Add(0);
            for (int i = 0; i < count; i++)
            {
                byte slot = Shop_List[i];
                ar.DoSomething(ref slot);
                Shop_List[i] = slot;
            }
            ar.DoSomething(BinaryData);
        }
    }

    /// <summary>Role flags: membership (Money), avatar id (Head), today's sign-in (SigninActivity 1 when signed) and days signed, and the saved newbie-guide step.</summary>
    public class RoleBinaryData : IExtensible
    {
        public byte Money;
        public byte Head;
        public byte SigninActivity;
        public byte SigninCount;
        public byte Newbie;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref Money);
            ar.DoSomething(ref Head);
            ar.DoSomething(ref SigninActivity);
            ar.DoSomething(ref SigninCount);
            ar.DoSomething(ref Newbie);
        }
    }

    /// <summary>One girl the role knows, and the day the role has reached with her.</summary>
    public class GirlInfo : IExtensible
    {
        public byte Id;
        public string Name = string.Empty;
        public int Day;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref Id);
            ar.DoSomething(ref Name);
            ar.DoSomething(ref Day);
        }
    }

    /// <summary>The friend-circle posts of the girls; choose is 0 while a post has no reply chosen.</summary>
    public class GirlBinaryData : IExtensible
    {
        public List<GirlPY> Girl_pylist = new List<GirlPY>();

        public void Serialize(IArchive ar)
        {
            ushort count = (ushort)Girl_pylist.Count;
            ar.DoSomething(ref count);
            while (Girl_pylist.Count < count)
                Girl_pylist.Add(new GirlPY());
            for (int i = 0; i < count; i++)
                ar.DoSomething(Girl_pylist[i]);
        }
    }

    public class GirlPY : IExtensible
    {
        public byte choose;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref choose);
        }
    }
}
