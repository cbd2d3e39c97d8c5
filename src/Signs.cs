using System.Collections;
using LitJson;
using ProtoSignIn;
using ProtocolBuffer;
using UnityEngine;

/// <summary>
/// The sign-in calendar's day cells. Each day's reward (icon, count, double flag) is read from
/// StreamingAssets/Sign/sign.json, the table the server gives the rewards from; the role carries
/// only how many days are signed (SigninCount), and those cells show the signed mark. The sign-in
/// reply sets the role's sign-in state and balances.
/// </summary>
public class Signs : MonoBehaviour
{
    public Sign[] arr_signs;

    IEnumerator Start()
    {
        // 每日奖励: one entry per day of the calendar.
        WWW www_sign = new WWW(string.Format("{0}Sign/sign.json", ManagerScript.Instance.AssetsPath));
        yield return www_sign;
        JsonData days = JsonMapper.ToObject(www_sign.text);
        www_sign.Dispose();
        for (int i = 0; i < arr_signs.Length; i++)
        {
            arr_signs[i].InitSign((string)days[i]["icon"], (int)days[i]["count"], (byte)(int)days[i]["double"], (byte)(i + 1));
            if (i < GameMain.m_RoleData.BinaryData.SigninCount)
                arr_signs[i].HasSigned();
        }
    }

    /// <summary>Registers the sign-in reply (CTS_SIGNIN/1) once, at start.</summary>
    public static void Register()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnSignInReturn, (byte)MySendMessage.eCGC_MESSAGE.CTS_SIGNIN, 1);
    }

    /// <summary>签到返回: the role takes the server's sign-in state and balances (unchanged when refused); a cell shows it at the next tap.</summary>
    static void OnSignInReturn(byte[] buffer)
    {
        STC_SignIn reply = new STC_SignIn();
        Serializer.Deserialize(reply, buffer, 4);
        GameMain.m_RoleData.BinaryData.SigninActivity = reply.signin_activity;
        GameMain.m_RoleData.BinaryData.SigninCount = reply.signin_count;
        GameMain.m_RoleData.Gold = reply.gold;
        GameMain.m_RoleData.Gem = reply.gem;
    }
}
