using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using TinyTeam.UI;
using UnityEngine;
using Utility;
using Xunit;

public class ChannelTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    static string Dialog() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }
    static string Call(string pattern) { lock (AndroidDevice.Calls) return AndroidDevice.Calls.LastOrDefault(c => Regex.IsMatch(c, pattern)); }
    internal static string Record(GameServer server, string prefix) { lock (server.Records) return server.Records.LastOrDefault(r => r.StartsWith(prefix)); }
    internal static bool Logged(string text) { lock (UnityEngine.Debug.Lines) return UnityEngine.Debug.Lines.Any(l => l.Contains(text)); }
    static bool Loading() { UILoadingNotice page = TTUIPage.GetPage<UILoadingNotice>(); return page != null && page.isActive(); }

    /// <summary>The MD5 of a recorded POST's fields as sorted name=value pairs: the sign the server answered.</summary>
    internal static string SignOf(string record)
    {
        string[] pairs = record.Substring(record.IndexOf(' ', 5) + 1).Split('&').OrderBy(p => p.Split('=')[0], StringComparer.Ordinal).ToArray();
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join("&", pairs))).Select(b => b.ToString("x2")).ToArray());
    }

    /// <summary>Boots this build and logs in through the login button and the SDK's answer.</summary>
    internal static GameServer AliLogin(string sid)
    {
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        Commands.Run("send ALIGAMEPlugin CheckLoginSign " + sid + "|ext");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        return server;
    }

    [Fact]
    public void AliLoginIsCheckedAtTheServerAndAFailedLoginSaysSo()
    {
        bool? channelLogin = null;
        EventManager.EventListener listener = args => channelLogin = (bool)args[0];
        Singleton<EventManager>.Instance.AddEventListener(EventID.ChannelLogin, listener);
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        Assert.Equal("currentActivity.login()", AndroidDevice.Calls.Last());

        Commands.Run("send ALIGAMEPlugin LoginFaile");
        Harness.RunUntil(() => Dialog() != null);
        Assert.Equal("登录失败,请检查重试！", Dialog());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        Commands.Run("send ALIGAMEPlugin CheckLoginSign |ext");      // no sid: the server refuses it
        Harness.RunUntil(() => Logged("missing sid"));
        Harness.Wait(0.2f);
        Assert.Null(channelLogin);
        Assert.Equal(0, Harness.Count(server, "packet 2/1"));

        Commands.Run("send ALIGAMEPlugin CheckLoginSign sid-1|ext");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.ChannelLogin, listener);
        Assert.True(channelLogin);
        State.Role role = server.State.Roles.Values.Single();
        Assert.Equal("ALIGAME", role.Channel);
        Assert.StartsWith("ali", role.ChannelUid);
        Assert.Equal(role.ChannelUid, ChannelMgr.Instance.UserID);
        Assert.Equal(role.Uid.ToString(), GameMain.m_uid);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ChannelMgrPaySignsAtTheServerAndTheUnpaidAnswerEndsTheWait()
    {
        GameServer server = AliLogin("sid-2");
        string account = ChannelMgr.Instance.UserID;
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
        ChannelMgr.Instance.Pay("p1", "123456", "test", "gem", "6", "1", string.Empty);
        Harness.RunUntil(() => Call(@"\.pay\(") != null);
        string sign = Record(server, "POST /ali/pay/sign");
        Assert.Contains("callbackInfo=" + GameMain.m_uid + "_p1_gem&amount=6&", sign);
        Assert.Matches(@"^currentActivity\.pay\(6\|\d{14}\|" + account + @"\|" + GameMain.m_uid + "_p1_gem\\|http://[^|]+/ali/pay/callback\\|" + SignOf(sign) + @"\)$", Call(@"\.pay\("));
        Assert.True(Loading());
        Harness.RunUntil(() => !Loading());
        Assert.Null(Dialog());

        AndroidDevice.PaysPaid = true;
        ChannelMgr.Instance.Pay("p2", "123456", "test", "gem", "30");
        Harness.RunUntil(() => Dialog() != null);
        Assert.Equal("购买成功,到账可能有延迟,如有问题请联系客服!", Dialog());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RoleInfoExitAndSignOut()
    {
        GameServer server = AliLogin("sid-3");
        string account = ChannelMgr.Instance.UserID, name = GameMain.m_RoleData.Name;
        ChannelMgr.Instance.UpLoadRoleInfo();
        Harness.RunUntil(() => Record(server, "POST /ali/game_info") != null);
        Assert.EndsWith(" rolename=" + name + "&uid=" + GameMain.m_uid + "&accountId=" + account, Record(server, "POST /ali/game_info"));
        GameMain.m_RoleData.Name = string.Empty;
        ChannelMgr.Instance.UpLoadRoleInfo();
        Harness.Wait(0.2f);
        Assert.Equal(1, WWW.Requests.Count(r => r.Contains("ali/game_info")));
        ChannelMgr.Instance.ExitGame();
        Assert.Equal("currentActivity.exitGame()", AndroidDevice.Calls.Last());

        // with a user id: back to the login screen, and logged in again as that user
        ChannelMgr.Instance.Signout("ali-9");
        Harness.RunUntil(() => Harness.Count(server, "login mode 3 channel ALIGAME user ali-9") == 1);
        Harness.RunUntil(() => GameObject.Find("GameMainCamera/Canvas(Clone)") != null);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoginMain>());
        // the SDK's sign-out: back to the login screen only
        Commands.Run("send ALIGAMEPlugin Signout x");
        Harness.RunUntil(() => UnityEngine.Object.FindObjectOfType<LoginMain>() != null);
        Harness.Wait(0.2f);
        Assert.Null(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        Assert.Equal(2, Harness.Count(server, "packet 2/1"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Another channel's build: its SDK's login answer is checked at the server and logs in as that
    /// channel's user; its pay goes to the SDK with what the server signed, and the unpaid answer
    /// reaches the plugin (closing the wait those that open one hold).
    /// </summary>
    [Theory]
    [InlineData("BILIBILI", "CheckLoginSign", "b-uid|tok", "b-uid", @"^currentActivity\.pay\(600\|T\d+\|gem\|gems\|{u}_p1_gem\|\|[0-9a-f]{32}\)$")]
    [InlineData("COOLPAD", "CheckLoginSign", "code-1", "cool", @"^currentActivity\.pay\([0-9a-f]{32}\|cool\w+\|gem\|{u}_p1_gem\|1\|[0-9a-f]{32}\)$")]
    [InlineData("DANGLE", "LoginCheck", "d-umid|tok", "d-umid", @"^currentActivity\.PayMent\(6, p1, gem, [0-9a-f]{32}, {u}_p1_gem, \d{14}\w{6}\)$")]
    [InlineData("GIONEE", "CheckLoginSign", "g-player|amigo|g-user", "g-player", @"^currentActivity\.pay\(\{""out_order_no"":""\d+"",""submit_time"":""\d{14}"",""total_fee"":""6"",""subject"":""gem"",""sign"":""[0-9a-f]{32}""\}\)$")]
    [InlineData("HUAWEI", "CheckLoginSign", "1500|h-player|3|ssign", "h-player", @"^currentActivity\.pay\([0-9a-f]{32}\)$")]
    [InlineData("LENOVO", "CheckLoginSign", "l-ticket", "lenovo", @"^currentActivity\.pay\(YOUR_PAY_ID\|600\|{u}_p1_gem\)$")]
    [InlineData("MEIZU", "CheckLoginSign", "m-uid|sess", "m-uid", @"^currentActivity\.pay\(\d+\|[0-9a-f]{32}\|{u}_p1_gem\|6\|p1\|gem\|gems\|\d{14}\)$")]
    [InlineData("OPPO", "CheckLoginSign", "o-ssoid|tok", "o-ssoid", @"^currentActivity\.pay\({u}_p1_gem\|600\|gem\|gems\|http://[^|]+/oppo/pay/callback\)$")]
    [InlineData("PAPA", "CheckLoginSign", "p-uid|tok", "p-uid", @"^com\.caldalio\.belle\.papa\.PaPaPlugin\.pay\(6\|[^|]+\|\d{14}\|{u}\|\w+\|http://[^|]+/5fun/pay/callback\|p1\|gem\|{u}_p1_gem\)$")]
    [InlineData("QIHOO", "CheckLoginSign", "q-token", "360", @"^currentActivity\.pay\([0-9a-f]{32}\|[0-9a-f]{32}\|600\|gem\|p1\|http://[^|]+/360/pay/callback\|\w*\|\w+\|{u}\|{u}_p1_gem\|360\w+\|\d+\)$")]
    [InlineData("VIVO", "CheckLoginSign", "v-uid|authtok", "v-uid", @"^currentActivity\.pay\(gem\|gems\|600\|[0-9a-f]{32}\|\d+\)$")]
    [InlineData("XIAOMI", "CheckLoginSign", "x-uid|sess", "x-uid", @"^currentActivity\.pay\(\d{18}\|{u}_p1_gem\|6\)$")]
    public void OtherChannelsCheckLoginAndSignPayAtTheServer(string channel, string loginMethod, string answer, string user, string payCall)
    {
        AndroidDevice.Channel = channel;
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        Commands.Run("send " + channel + "Plugin " + loginMethod + " " + answer);
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        State.Role role = server.State.Roles.Values.Single();
        Assert.Equal(channel, role.Channel);
        Assert.StartsWith(user, role.ChannelUid);

        Type plugin = typeof(ChannelMgr).Assembly.GetType(channel + "Plugin");
        object instance = plugin.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
        MethodInfo pay = plugin.GetMethod("Pay");
        object[] product = channel == "DANGLE" ? new object[] { "6", "r1", "p1", "gem", GameMain.m_uid } : new object[] { "p1", "gem", "6", "gems" };
        pay.Invoke(instance, pay.GetParameters()[0].ParameterType == typeof(object[]) ? new object[] { product } : product);
        string expected = payCall.Replace("{u}", GameMain.m_uid);
        Harness.RunUntil(() => Call(@"\.(pay|PayMent)\(") != null);
        Assert.Matches(expected, Call(@"\.(pay|PayMent)\("));
        Harness.RunUntil(() => !Loading());
        Harness.Wait(0.1f);
        Assert.False(Logged("has no receiver") || Logged("no object named") || Logged("获取数据出错"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OfficialPaysWithWeChatOrAlipayFromItsPayChoice()
    {
        AndroidDevice.Channel = "OFFICIAL";
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        ChannelMgr.Instance.DispatchLogin("official-1");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        string[] product = { "p1", "gem", "6", "gems" };
        Func<GameObject> choice = () => GameObject.Find("SystemCanvas/PayChoice(Clone)");

        OFFICIALPlugin.Instance.Pay(product);
        EngineHost.Tap(choice().transform.Find("Close").gameObject);
        Harness.Wait(0.1f);
        Assert.Null(choice());

        OFFICIALPlugin.Instance.Pay(product);
        EngineHost.Tap(choice().transform.Find("WeChat").gameObject);
        Harness.RunUntil(() => Call(@"WeChatPlugin\.pay\(") != null);
        Assert.Contains(" body=gem&total_fee=600&attach=" + GameMain.m_uid + "_p1_gem", Record(server, "POST /wechat/pay/sign"));
        Assert.Matches(@"^com\.caldalio\.belle\.wechat\.WeChatPlugin\.pay\(\d+\|wx\d+\|[0-9a-f]{16}\|\d{14}\|Sign=WXPay\|[0-9A-F]{32}\)$", Call(@"WeChatPlugin\.pay\("));
        Assert.Null(choice());

        OFFICIALPlugin.Instance.Pay(product);
        EngineHost.Tap(choice().transform.Find("Alipay").gameObject);
        Harness.RunUntil(() => Call(@"AliPayPlugin\.pay\(") != null);
        Assert.Matches(@"^com\.caldalio\.belle\.alipay\.AliPayPlugin\.pay\(body=" + GameMain.m_uid + @"_p1_gem&out_trade_no=\d+&subject=gem&total_amount=6&sign=[0-9a-f]{32}\)$", Call(@"AliPayPlugin\.pay\("));

        AndroidDevice.WeChatInstalled = false;
        OFFICIALPlugin.Instance.Pay(product);
        EngineHost.Tap(choice().transform.Find("WeChat").gameObject);
        Assert.Equal("没有安装微信,请先安装微信!", Dialog());
        Assert.Equal(1, Harness.Count(server, "POST /wechat/pay/sign"));
        Harness.Wait(0.1f);
        Assert.False(Logged("has no receiver") || Logged("no object named"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
