using ProtocolBuffer;

/// <summary>Sign-in messages, main command MySendMessage.eCGC_MESSAGE.CTS_SIGNIN.</summary>
namespace ProtoSignIn
{
    /// <summary>Client to server, sub 1: type 0 the daily sign-in, 1 the advert sign-in.</summary>
    public class CTS_SignIn : IExtensible
    {
        public byte type;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref type);
        }
    }

    /// <summary>Server to client, sub 1: result 0 is success, then the role's sign-in state and balances.</summary>
    public class STC_SignIn : IExtensible
    {
        public byte result;
        public byte type;
        public byte signin_activity;
        public byte signin_count;
        public int gold;
        public int gem;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref result);
            ar.DoSomething(ref type);
            ar.DoSomething(ref signin_activity);
            ar.DoSomething(ref signin_count);
            ar.DoSomething(ref gold);
            ar.DoSomething(ref gem);
        }
    }
}
