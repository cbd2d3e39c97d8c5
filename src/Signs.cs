using ProtoSignIn;
using ProtocolBuffer;
using UnityEngine;

/// <summary>
/// The sign-in calendar's day cells. Each day's reward (icon, count, double flag) is fixed here;
/// the role carries only how many days are signed (SigninCount), and those cells show the signed
/// mark. The sign-in reply sets the role's sign-in state.
/// </summary>
public class Signs : MonoBehaviour
{
    public Sign[] arr_signs;

    // 每日奖励: one entry per day of the calendar.
    static readonly string[] s_Icons = { "Sign/Gold", "Sign/Gem", "Sign/Gold", "Sign/Gem", "Sign/Gold", "Sign/Gem", "Sign/ClothCard" };
    static readonly int[] s_Counts = { 500, 5, 1000, 10, 2000, 20, 1 };
    static readonly byte[] s_Doubles = { 0, 0, 1, 0, 0, 1, 0 };

    void Start()
    {
        for (int i = 0; i < arr_signs.Length; i++)
        {
            arr_signs[i].InitSign(s_Icons[i], s_Counts[i], s_Doubles[i], (byte)(i + 1));
            if (i < GameMain.m_RoleData.BinaryData.SigninCount)
                arr_signs[i].HasSigned();
        }
    }

    /// <summary>Registers the sign-in reply (CTS_SIGNIN/1) once, at start.</summary>
    public static void Register()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnSignInReturn, (byte)MySendMessage.eCGC_MESSAGE.CTS_SIGNIN, 1);
    }

    /// <summary>签到返回: the role takes the server's sign-in state (unchanged when refused); a cell shows it at the next tap.</summary>
    static void OnSignInReturn(byte[] buffer)
    {
        STC_SignIn reply = new STC_SignIn();
        Serializer.Deserialize(reply, buffer, 4);
        GameMain.m_RoleData.BinaryData.SigninActivity = reply.signin_activity;
        GameMain.m_RoleData.BinaryData.SigninCount = reply.signin_count;
    }
}
