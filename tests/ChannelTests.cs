using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using TinyTeam.UI;
using UnityEngine;
using Utility;
using Xunit;

/// <summary>
/// Runs whole channel builds through the harness. Each test boots a build for the channel set on
/// AndroidDevice, taps the login button, sends the SDK's answer as a "send &lt;object&gt;
/// &lt;method&gt; &lt;args&gt;" command and waits until GameMain's MainLock is true. The assertions
/// read shared logs: the calls the game made on the device (AndroidDevice.Calls), the records the
/// local GameServer keeps of packets and HTTP posts, and Debug's lines. The pay tests use SignOf to
/// compare the sign the server gave with the sign passed to the device's pay call.
/// </summary>
public class ChannelTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Harness.Reset runs
    /// after every test, whether it passed or failed.
    /// </summary>
    public void Dispose() { Harness.Reset(); }

    /// <summary>
    /// Gives null while the system message is hidden, so RunUntil(() =&gt; Dialog() != null) waits
    /// until a message is shown; otherwise it gives the message's text.
    /// </summary>
    static string Dialog() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }
    /// <summary>
    /// Gives the most recent device call that matches the regex, or null if there is none. Callers
    /// pass alternations such as "sendRoleInfo|SubmitLogin|enterGame" to cover each plugin's
    /// naming.
    /// </summary>
    static string Call(string pattern) { lock (AndroidDevice.Calls) return AndroidDevice.Calls.LastOrDefault(c => Regex.IsMatch(c, pattern)); }
    /// <summary>
    /// Most recent server record that begins with the prefix (for example "POST /ali/pay/sign"), or
    /// null if there is none.
    /// </summary>
    internal static string Record(GameServer server, string prefix) { lock (server.Records) return server.Records.LastOrDefault(r => r.StartsWith(prefix)); }
    /// <summary>
    /// True if any logged line contains the text, wherever it appears in the line.
    /// </summary>
    internal static bool Logged(string text) { lock (UnityEngine.Debug.Lines) return UnityEngine.Debug.Lines.Any(l => l.Contains(text)); }
    /// <summary>
    /// True only while a loading notice page exists and is active. The pay tests use it to watch
    /// the wait that a pay opens and its answer closes.
    /// </summary>
    static bool Loading() { UILoadingNotice page = TTUIPage.GetPage<UILoadingNotice>(); return page != null && page.isActive(); }

    /// <summary>The MD5 of a recorded POST's fields as sorted name=value pairs: the sign the server answered.</summary>
    internal static string SignOf(string record)
    {
        // IndexOf(' ', 5) skips the space after "POST" at index 4 and finds the one after the
        // path, so only the body is kept. Pairs are sorted by name, ordinally. Example: "POST /x
        // b=2&a=1" becomes "a=1&b=2", which is hashed as UTF-8 and written as 32 lowercase hex
        // digits.
        string[] pairs = record.Substring(record.IndexOf(' ', 5) + 1).Split('&').OrderBy(p => p.Split('=')[0], StringComparer.Ordinal).ToArray();
        using (MD5 md5 = MD5.Create())
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join("&", pairs))).Select(b => b.ToString("x2")).ToArray());
    }

    /// <summary>Boots this build and logs in through the login button and the SDK's answer.</summary>
    internal static GameServer AliLogin(string sid)
    {
        // Boots the default channel's build. The other tests set AndroidDevice.Channel before this
        // call.
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        // The SDK's answer: the session id and a second field, joined by '|'. An empty sid is
        // refused by the server (see the first test).
        Commands.Run("send ALIGAMEPlugin CheckLoginSign " + sid + "|ext");
        // A true MainLock is what every test here treats as logged in.
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        return server;
    }

    [Fact]
    public void AliLoginIsCheckedAtTheServerAndAFailedLoginSaysSo()
    {
        // Stays null unless the ChannelLogin event is raised; otherwise it holds the event's first
        // argument.
        bool? channelLogin = null;
        EventManager.EventListener listener = args => channelLogin = (bool)args[0];
        Singleton<EventManager>.Instance.AddEventListener(EventID.ChannelLogin, listener);
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        // The tap must reach the SDK's login on the device, and it must be the latest call.
        Assert.Equal("currentActivity.login()", AndroidDevice.Calls.Last());

        Commands.Run("send ALIGAMEPlugin LoginFaile");
        // LoginFaile is the failure message the plugin receives from the SDK. The game answers it
        // with the system message, which the tap on Sure closes.
        Harness.RunUntil(() => Dialog() != null);
        Assert.Equal("登录失败,请检查重试！", Dialog());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        Commands.Run("send ALIGAMEPlugin CheckLoginSign |ext");      // no sid: the server refuses it
        Harness.RunUntil(() => Logged("missing sid"));
        // Gives a late event or packet time to appear, so the next two negative checks mean
        // something. The failed check must neither raise ChannelLogin nor send any "packet 2/1".
        Harness.Wait(0.2f);
        Assert.Null(channelLogin);
        Assert.Equal(0, Harness.Count(server, "packet 2/1"));

        Commands.Run("send ALIGAMEPlugin CheckLoginSign sid-1|ext");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        // The listener was added to a shared singleton, so it is removed before the assertions can
        // fail and leave it in place.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.ChannelLogin, listener);
        Assert.True(channelLogin);
        // Single throws unless the server holds exactly one role, so the refused attempt created
        // none.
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
        // Opens the pay wait before paying, as callers of Pay do. Loading() should then be true,
        // and the unpaid answer must close it without any message.
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
        // The arguments are product "p1" and amount "6". The signed callbackInfo is built as
        // uid_product_type, e.g. "<uid>_p1_gem".
        ChannelMgr.Instance.Pay("p1", "123456", "test", "gem", "6", "1", string.Empty);
        Harness.RunUntil(() => Call(@"\.pay\(") != null);
        string sign = Record(server, "POST /ali/pay/sign");
        Assert.Contains("callbackInfo=" + GameMain.m_uid + "_p1_gem&amount=6&", sign);
        // The device's pay call takes amount | 14 digits | account | callbackInfo | callback
        // address | sign. The last field must equal SignOf of the recorded post, which ties the
        // device call to what the server signed.
        Assert.Matches(@"^currentActivity\.pay\(6\|\d{14}\|" + account + @"\|" + GameMain.m_uid + "_p1_gem\\|http://[^|]+/ali/pay/callback\\|" + SignOf(sign) + @"\)$", Call(@"\.pay\("));
        Assert.True(Loading());
        Harness.RunUntil(() => !Loading());
        Assert.Null(Dialog());

        // From here the device answers pays as paid, so the next Pay ends in the success message
        // rather than a silent close.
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
        Harness.RunUntil(() => Record(server, "POST /ali/game_info") != null);     // the login reply's role info
        // The login reply's role info is posted as rolename, uid and accountId, in that order, at
        // the end of the record.
        Assert.EndsWith(" rolename=" + name + "&uid=" + GameMain.m_uid + "&accountId=" + account, Record(server, "POST /ali/game_info"));
        // With an empty name, UpLoadRoleInfo must post nothing: after the wait there is still only
        // the one post made at login.
        GameMain.m_RoleData.Name = string.Empty;
        ChannelMgr.Instance.UpLoadRoleInfo();
        Harness.Wait(0.2f);
        Assert.Equal(1, Harness.Count(server, "POST /ali/game_info"));
        // The back key goes to the SDK's exit, which must be the latest device call.
        Input.Press(KeyCode.Escape);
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
    /// The message each channel's SDK sends back after its login, by channel: the method on the
    /// "&lt;channel&gt;Plugin" object, then its fields joined by '|'. DANGLE's method is
    /// LoginCheck, not CheckLoginSign.
    /// </summary>
    static readonly Dictionary<string, string> Answers = new Dictionary<string, string> { { "BILIBILI", "CheckLoginSign b-uid|tok" },
        { "COOLPAD", "CheckLoginSign code-1" }, { "DANGLE", "LoginCheck d-umid|tok" }, { "GIONEE", "CheckLoginSign g-player|amigo|g-user" },
        { "HUAWEI", "CheckLoginSign 1500|h-player|3|ssign" }, { "LENOVO", "CheckLoginSign l-ticket" }, { "MEIZU", "CheckLoginSign m-uid|sess" },
        { "OPPO", "CheckLoginSign o-ssoid|tok" }, { "PAPA", "CheckLoginSign p-uid|tok" }, { "QIHOO", "CheckLoginSign q-token" },
        { "VIVO", "CheckLoginSign v-uid|authtok" }, { "XIAOMI", "CheckLoginSign x-uid|sess" } };

    /// <summary>Boots the channel's build and logs in from the login button; its SDK gives the answer above.</summary>
    static GameServer ChannelLogin(string channel)
    {
        // Set before Boot so that the build for this channel is the one that boots.
        AndroidDevice.Channel = channel;
        GameServer server = Harness.Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        // A channel with no entry gets no SDK answer, and the method then only waits for MainLock.
        if (Answers.ContainsKey(channel)) Commands.Run("send " + channel + "Plugin " + Answers[channel]);
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        return server;
    }

    /// <summary>Taps the shop's first gem item, a cash item.</summary>
    static void BuyCashGems()
    {
        Commands.Run("tap Canvas(Clone)/ShopBtn");
        // The shop opens after the tap, so the item taps that follow wait until its menu exists.
        Harness.RunUntil(() => GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button") != null);
        Commands.Run("tap Shop(Clone)/All/Menu/Grid/MenuButton(Clone)#3/Button");
        Commands.Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)#0/Buy");
    }

    /// <summary>
    /// Another channel's build: the login button starts its plugin's SDK login, whose answer is checked
    /// at the server and logs in as that channel's user; the login reply's role goes to the plugin's
    /// role info and the back key to its exit (nothing where the plugin's is empty or missing).
    /// </summary>
    [Theory]
    [InlineData("BILIBILI", "currentActivity.login()", "b-uid", "currentActivity.sendRoleInfo({u}|{n})", null)]
    [InlineData("COOLPAD", "currentActivity.login()", "cool", null, null)]
    [InlineData("DANGLE", "currentActivity.Login(1, 001, 1, 001)", "d-umid", "currentActivity.SubmitLogin(1, {u}, {n}, 1)", "currentActivity.exitGame()")]
    [InlineData("GIONEE", "currentActivity.login()", "g-player", null, null)]
    [InlineData("HUAWEI", "currentActivity.login()", "h-player", null, null)]
    [InlineData("LENOVO", "currentActivity.login()", "lenovo", null, "currentActivity.exitGame()")]
    [InlineData("MEIZU", "currentActivity.login()", "m-uid", null, "currentActivity.exitGame()")]
    [InlineData("OPPO", "currentActivity.login()", "o-ssoid", "currentActivity.sendRoleInfo({u}|{n})", "currentActivity.exitGame()")]
    [InlineData("PAPA", "com.caldalio.belle.papa.PaPaPlugin.login()", "p-uid", "com.caldalio.belle.papa.PaPaPlugin.enterGame({u}|{n})", "com.caldalio.belle.papa.PaPaPlugin.exitGame()")]
    [InlineData("QIHOO", "currentActivity.login()", "360", "currentActivity.sendRoleInfo({u}|{n}|100|enterServer|1)", "currentActivity.exitGame()")]
    [InlineData("VIVO", "currentActivity.login()", "v-uid", "currentActivity.sendRoleInfo({u}|{n})", "currentActivity.exitGame()")]
    [InlineData("XIAOMI", "currentActivity.login()", "x-uid", null, null)]
    public void OtherChannelsLogInFromTheButtonSendRoleInfoAndExitOnTheBackKey(string channel, string login, string user, string roleInfo, string exit)
    {
        GameServer server = ChannelLogin(channel);
        State.Role role = server.State.Roles.Values.Single();
        Assert.Equal(channel, role.Channel);
        Assert.StartsWith(user, role.ChannelUid);
        Assert.Contains(login, AndroidDevice.Calls);
        // Placeholders are filled from the logged-in role. For BILIBILI, "{u}|{n}" becomes
        // "<m_uid>|<role name>". A null roleInfo requires that no role-info call was made at all.
        Assert.Equal(roleInfo == null ? null : roleInfo.Replace("{u}", GameMain.m_uid).Replace("{n}", role.Name), Call("sendRoleInfo|SubmitLogin|enterGame"));
        Input.Press(KeyCode.Escape);
        // A null exit requires that the back key made no exitGame call.
        Assert.Equal(exit, Call("exitGame"));
        // The default channel's plugin object must not exist in another channel's build.
        Assert.Null(GameObject.Find("ChannelMgr/ALIGAMEPlugin"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Another channel's build: a cash item in the shop goes to its plugin's pay, the plugin's own sign
    /// route (LENOVO, OPPO and PAPA have none) and the device's pay with what the server signed; the
    /// unpaid answer reaches the plugin (closing the wait those that open one hold).
    /// </summary>
    [Theory]
    [InlineData("BILIBILI", "/bilibili/pay/sign", @"^currentActivity\.pay\(600\|T\d+\|一袋宝石\|60宝石\|{c}\|\|[0-9a-f]{32}\)$")]
    [InlineData("COOLPAD", "/cool/pay/sign", @"^currentActivity\.pay\([0-9a-f]{32}\|cool\w+\|一袋宝石\|{c}\|1\|[0-9a-f]{32}\)$")]
    [InlineData("DANGLE", "/dangle/pay/sign", @"^currentActivity\.PayMent\(6, {p}, 一袋宝石, [0-9a-f]{32}, {c}, \d{14}\w{6}\)$")]
    [InlineData("GIONEE", "/gionee/pay/sign", @"^currentActivity\.pay\(\{""out_order_no"":""\d+"",""submit_time"":""\d{14}"",""total_fee"":""6"",""subject"":""[^""]+"",""sign"":""[0-9a-f]{32}""\}\)$")]
    [InlineData("HUAWEI", "/huawei/pay/sign", @"^currentActivity\.pay\([0-9a-f]{32}\)$")]
    [InlineData("LENOVO", null, @"^currentActivity\.pay\(YOUR_PAY_ID\|600\|{c}\)$")]
    [InlineData("MEIZU", "/meizu/pay/sign", @"^currentActivity\.pay\(\d+\|[0-9a-f]{32}\|{c}\|6\|{p}\|一袋宝石\|60宝石\|\d{14}\)$")]
    [InlineData("OPPO", null, @"^currentActivity\.pay\({c}\|600\|一袋宝石\|60宝石\|http://[^|]+/oppo/pay/callback\)$")]
    [InlineData("PAPA", null, @"^com\.caldalio\.belle\.papa\.PaPaPlugin\.pay\(6\|[^|]+\|\d{14}\|{u}\|\w+\|http://[^|]+/5fun/pay/callback\|{p}\|一袋宝石\|{c}\)$")]
    [InlineData("QIHOO", "/360/pay/sign", @"^currentActivity\.pay\([0-9a-f]{32}\|[0-9a-f]{32}\|600\|一袋宝石\|{p}\|http://[^|]+/360/pay/callback\|\w*\|\w+\|{u}\|{c}\|360\w+\|\d+\)$")]
    [InlineData("VIVO", "/vivo/pay/sign", @"^currentActivity\.pay\(一袋宝石\|60宝石\|600\|[0-9a-f]{32}\|\d+\)$")]
    [InlineData("XIAOMI", "/xiaomi/pay/sign", @"^currentActivity\.pay\(\d{18}\|{c}\|6\)$")]
    public void OtherChannelsPayACashItemFromTheShopThroughTheirPlugin(string channel, string route, string payCall)
    {
        GameServer server = ChannelLogin(channel);
        BuyCashGems();
        Harness.RunUntil(() => Call(@"\.(pay|PayMent)\(") != null);
        // "{c}" must be replaced first: it expands to "{u}_{p}_<item name>", and the next two
        // replacements then fill that text along with the template's own {u} and {p}. {p} becomes
        // the escaped product id and {u} becomes m_uid.
        Assert.Matches(payCall.Replace("{c}", "{u}_{p}_一袋宝石").Replace("{p}", @"com\.caldalio\.belle\.1001").Replace("{u}", GameMain.m_uid), Call(@"\.(pay|PayMent)\("));
        // Each sign record is split on ' ' and '?', so index 1 is the path without its query.
        // SingleOrDefault gives null for channels with no sign route and throws if a pay posted
        // two signs.
        lock (server.Records) Assert.Equal(route, server.Records.Where(r => r.Contains("/pay/sign")).Select(r => r.Split(' ', '?')[1]).SingleOrDefault());
        // Waits for any pay wait to close and then a little longer, so that a failed delivery of
        // the unpaid answer can still log before the checks.
        Harness.RunUntil(() => !Loading());
        Harness.Wait(0.1f);
        // These log lines come from an answer sent to a receiver or object that is missing, and
        // from the data-error message; none may appear.
        Assert.False(Logged("has no receiver") || Logged("no object named") || Logged("获取数据出错"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>A price with cents is paid in whole fen, none lost to the float's rounding.</summary>
    [Theory]
    [InlineData("BILIBILI")]
    [InlineData("LENOVO")]
    [InlineData("OPPO")]
    [InlineData("QIHOO")]
    [InlineData("VIVO")]
    public void ChannelsPayAPriceWithCentsInWholeFen(string channel)
    {
        ChannelLogin(channel);
        // The price "0.59" must reach the device as 59 fen.
        ChannelMgr.Instance.Pay("p3", "1", "t", "gem", "0.59");
        Harness.RunUntil(() => Call(@"\.pay\(") != null);
        // The 59 must stand as a whole field after "(" or "|". A product computed as 58.99 and
        // truncated to 58 would not match.
        Assert.Matches(@"[(|]59\|", Call(@"\.pay\("));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>The OFFICIAL build logs in as a visitor with no SDK (also from an account mode with no saved
    /// account) and pays a cash item from the shop through its PayChoice: WeChat or Alipay.</summary>
    [Fact]
    public void OfficialLogsInAsAVisitorAndPaysWithWeChatOrAlipayFromItsPayChoice()
    {
        AndroidDevice.Channel = "OFFICIAL";
        GameServer server = Harness.Boot();
        // Set before the first frames so the login starts in account mode with no saved account,
        // which must still end as a visitor login (mode 0).
        PlayerPrefs.SetInt("loginMode", (int)LoginMode.account);
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        Assert.Equal(1, Harness.Count(server, "login mode 0: role"));
        Input.Press(KeyCode.Escape);
        // The official build has no SDK: neither login nor the back key makes a login or exitGame
        // call.
        Assert.Null(Call(@"\.(login|exitGame)\("));
        Assert.Null(GameObject.Find("ChannelMgr/ALIGAMEPlugin"));
        Func<GameObject> choice = () => GameObject.Find("SystemCanvas/PayChoice(Clone)");

        BuyCashGems();
        // The tap opens PayChoice. Closing it must remove it without starting any pay.
        EngineHost.Tap(choice().transform.Find("Close").gameObject);
        Harness.Wait(0.1f);
        Assert.Null(choice());

        Commands.Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)#0/Buy");
        EngineHost.Tap(choice().transform.Find("WeChat").gameObject);
        Harness.RunUntil(() => Call(@"WeChatPlugin\.pay\(") != null);
        // The sign post for the WeChat button carries the price in fen (total_fee=600) and the
        // same uid_product_item attach that the channel pays use.
        Assert.Contains(" body=一袋宝石&total_fee=600&attach=" + GameMain.m_uid + "_com.caldalio.belle.1001_一袋宝石", Record(server, "POST /wechat/pay/sign"));
        Assert.Matches(@"^com\.caldalio\.belle\.wechat\.WeChatPlugin\.pay\(\d+\|wx\d+\|[0-9a-f]{16}\|\d{14}\|Sign=WXPay\|[0-9A-F]{32}\)$", Call(@"WeChatPlugin\.pay\("));
        // Picking a payment closes the choice, so each later buy taps Buy again to reopen it.
        Assert.Null(choice());

        Commands.Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)#0/Buy");
        EngineHost.Tap(choice().transform.Find("Alipay").gameObject);
        Harness.RunUntil(() => Call(@"AliPayPlugin\.pay\(") != null);
        // The Alipay call carries the amount in yuan (total_amount=6), not fen, and its subject
        // and body end are URL-escaped ('%').
        Assert.Matches(@"^com\.caldalio\.belle\.alipay\.AliPayPlugin\.pay\(body=" + GameMain.m_uid + @"_com\.caldalio\.belle\.1001_%[^&]+&out_trade_no=\d+&subject=%[^&]+&total_amount=6&sign=[0-9a-f]{32}\)$", Call(@"AliPayPlugin\.pay\("));

        AndroidDevice.WeChatInstalled = false;
        Commands.Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)#0/Buy");
        EngineHost.Tap(choice().transform.Find("WeChat").gameObject);
        // Checked at once, with no wait: with the device reporting the app missing, the message
        // appears during the tap. The unchanged count of 1 shows that no sign was asked for.
        Assert.Equal("没有安装微信,请先安装微信!", Dialog());
        Assert.Equal(1, Harness.Count(server, "POST /wechat/pay/sign"));
        Harness.Wait(0.1f);
        Assert.False(Logged("has no receiver") || Logged("no object named"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
