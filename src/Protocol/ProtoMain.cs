using ProtocolBuffer;

/// <summary>Common-scene messages, main command Protocol.eSceneID.Common_Scene (3).</summary>
namespace ProtoMain
{
    /// <summary>Client to server, 3/16: saves the newbie-guide step to resume from.</summary>
    public class CTS_SaveNewbie : IExtensible
    {
        public byte value;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref value);
        }
    }

    /// <summary>Client to server, 3/14: asks where to download a resource (type 1 movie, 2 photo).</summary>
    public class CTS_DownLoadPath : IExtensible
    {
        public byte type;
        public string name = string.Empty;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref type);
            ar.DoSomething(ref name);
        }
    }

    /// <summary>Server to client, 3/14: the resource name to download, its type and size in bytes.</summary>
    public class STC_DownLoadPath : IExtensible
    {
        public byte type;
        public string name = string.Empty;
        public int size;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref type);
            ar.DoSomething(ref name);
            ar.DoSomething(ref size);
        }
    }

    /// <summary>Client to server, 3/15: sets the role's avatar (type 0) to id.</summary>
    public class CTS_SetHead : IExtensible
    {
        public byte type;
        public byte id;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref type);
            ar.DoSomething(ref id);
        }
    }

    /// <summary>Server to client, 3/15: result 0 is success, then the avatar now set.</summary>
    public class STC_SetHead : IExtensible
    {
        public byte result;
        public byte type;
        public byte id;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref result);
            ar.DoSomething(ref type);
            ar.DoSomething(ref id);
        }
    }
}
