/*
 * Tests the client's network layer against the harness server. The cases cover channel login,
 * failed and refused logins, the ClientNetwork socket wrapper, the heartbeat timeout, the
 * NetSystem dialog, and reconnection after reachability changes or dropped connections. Dialog
 * renders the NetSystem dialog as "description|sure|cancel", with "-" for a hidden cancel button,
 * or returns null when the dialog is closed, so one string compare checks its whole state.
 * Connecting reports whether the reconnect canvas is showing. The timing tests advance game time
 * with Harness.Wait, so the seconds in their comments are game seconds.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class NetworkTests : IDisposable
{
    public void Dispose()
    {
        // Reachability is a static setting that some tests change, so it is put back before the
        // harness resets.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Harness.Reset();
    }

    static string Dialog()
    {
        NetSystem net = NetSystem.Instance;
        return net.netSystemObj.activeSelf ? net.m_DesText.text + "|" + net.m_SureText.text + "|" + (net.cancelBtnObj.activeSelf ? net.m_CancelText.text : "-") : null;
    }

    [Fact]
    public void ChannelLoginReachesTheServerAndFillsTheRole()
    {
        GameServer server = Harness.LoggedIn();
        Assert.Contains(AndroidDevice.Calls, c => c.EndsWith(".login()"));
        State.Role role = server.State.Roles.Values.Single();
        // The server logs the channel login (mode 3) exactly once, naming the role it returned.
        Assert.Equal(1, Harness.Count(server, "login mode 3 channel ALIGAME user ali-7: role " + role.Uid));
        Assert.Equal(role.Name, GameMain.m_RoleData.Name);
        Assert.Equal(role.Uid.ToString(), GameMain.m_uid);
        // The role's starting gold and gems, 2000 and 100, reach both the role data and the gold
        // label.
        Assert.Equal(new[] { 2000, 100 }, new[] { GameMain.m_RoleData.Gold, GameMain.m_RoleData.Gem });
        Assert.Equal("2000", GameObject.Find("TopGroup/Gold").GetComponent<Text>().text);
        Assert.Equal(6, GameMain.m_RoleData.Shop_List.Count(s => s == 1));
        Assert.Equal(1, GameMain.m_RoleData.BinaryData.Head);
        Assert.Equal(1, GameMain.m_GirlInfo.Single().Day);
        // The server's ticket is stored on the device. Later logins by uid and ticket (mode 1)
        // rely on it.
        Assert.Equal((int)role.Ticket, PlayerPrefs.GetInt("ticket"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LoginThatCannotConnectOrIsRefusedSaysSo()
    {
        GameServer server = Harness.Boot();
        // With TCP stopped, the first login cannot connect.
        server.StopTcp();
        EngineHost.RunFrames(2);
        // A new scene's manager replaces the old one: only the new one hands on the failure.
        GameObject manager = GameObject.Find("Manager");
        // DestroyImmediate removes the old component at once, so the added one is the only
        // NetLinkerManager when the failure arrives.
        UnityEngine.Object.DestroyImmediate(manager.GetComponent<NetLinkerManager>());
        manager.AddComponent<NetLinkerManager>();
        ChannelMgr.Instance.DispatchLogin("ali-7");
        Harness.RunUntil(() => SystemMessage.Instance.SystemMessageObj.activeSelf);
        Assert.Equal("连接服务器失败,请检查网络！", SystemMessage.Instance.ContentTxt.text);
        // The failure is logged exactly once.
        lock (Debug.Lines) Assert.Equal(1, Debug.Lines.Count(l => l.Contains("网络连接失败")));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<LoginMain>());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));

        server.StartTcp();
        ChannelMgr.Instance.DispatchLogin("ali-7");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        server.State.Roles.Values.Single().Ticket++;       // the saved ticket no longer holds
        // Restarting TCP drops the live connection and opens the reconnect dialog. Sure then
        // retries with the stale ticket, which the server refuses.
        server.StopTcp();
        server.StartTcp();
        Harness.RunUntil(() => Dialog() != null);
        EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
        Harness.RunUntil(() => SystemMessage.Instance.SystemMessageObj.activeSelf);
        Assert.Equal("登录失败,请检查重试！", SystemMessage.Instance.ContentTxt.text);
        Assert.Equal(1, Harness.Count(server, "login mode 1 uid " + PlayerPrefs.GetInt("uid") + ": refused"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ClientNetworkFramesPacketsAndRaisesOnlyRealConnectionEventsOnTheMainThread()
    {
        GameServer server = Harness.Boot();
        var net = new ClientNetwork();
        int main = Thread.CurrentThread.ManagedThreadId;
        string events = "";
        byte[] reply = null;
        // Each handler appends a capital letter only when it is raised on the test's thread. So
        // "SSCF" means success, success, close, fail, all on the main thread, and a lowercase
        // letter with "?" marks a raise on another thread.
        net.onConnectSuccess += () => events += Thread.CurrentThread.ManagedThreadId == main ? "S" : "s?";
        net.onConnectFail += () => events += Thread.CurrentThread.ManagedThreadId == main ? "F" : "f?";
        net.onConnectClose += () => events += Thread.CurrentThread.ManagedThreadId == main ? "C" : "c?";
        // The handler is registered for command 2/13, the pair on which the reply to the 2/0
        // heartbeat arrives below.
        net.RegisterCmd(b => reply = b, 2, 13);

        net.Send(new ProtoLogin.CTS_Heartbeat(), 2, 0);   // not connected: dropped
        net.Connect("127.0.0.1", server.TcpPort);
        Harness.RunUntil(() => events == "S");
        net.Send(new ProtoLogin.CTS_Heartbeat(), 9, 9);    // no handler on either side
        net.Send(new ProtoLogin.CTS_Heartbeat(), 2, 0);
        Harness.RunUntil(() => reply != null);
        Assert.Equal(new byte[] { 4, 0, 2, 13 }, reply);
        // The 9/9 packet still reaches the server as 4 bytes even though no handler exists for it.
        Assert.Equal(1, Harness.Count(server, "packet 9/9 (4 bytes)"));
        Assert.Equal(1, Harness.Count(server, "packet 2/0"));

        net.DisConnect();                                  // on purpose: no close event
        // Half a second with no new event shows that DisConnect raised nothing.
        Harness.Wait(0.5f);
        net.Connect("127.0.0.1", server.TcpPort);
        Harness.RunUntil(() => events == "SS");
        server.StopTcp();                                  // the server drops it
        Harness.RunUntil(() => events == "SSC");
        net.Connect("127.0.0.1", server.TcpPort);          // nothing listens
        Harness.RunUntil(() => events == "SSCF");
        // Another half second shows that no late or duplicate event follows the failure.
        Harness.Wait(0.5f);
        Assert.Equal("SSCF", events);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HeartbeatEveryTenSecondsAndThirtySecondsWithoutReplyOpensTheDialog()
    {
        GameServer server = Harness.LoggedIn();
        // By 25 s, two heartbeats have gone out, at 10 and 20 s.
        Harness.Wait(25);
        Assert.Equal(2, Harness.Count(server, "packet 2/0"));
        Harness.Wait(16);                                  // replies reset the count: no timeout at 30 s
        Assert.Equal(4, Harness.Count(server, "packet 2/0"));
        Assert.Null(Dialog());
        server.Paused = true;                              // sends at 50 and 60 s go unanswered
        // At 69 s, 29 s after the last reply at 40 s, there is still no dialog. By 71 s the 30 s
        // limit has passed and the dialog is open.
        Harness.Wait(28);
        Assert.Null(Dialog());
        Harness.Wait(2);
        Assert.Equal("与服务器连接中断，是否重新连接？|重新连接|返回登录", Dialog());
        Harness.Wait(20);
        // The count stays at 6 (10 through 60 s), so no heartbeat went out at 70 s or later.
        Assert.Equal(6, Harness.Count(server, "packet 2/0"));      // the heartbeat has ended
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void NetSystemShowsItsTextsAndEachButtonRunsItsCallbackThenHides()
    {
        Harness.Boot();
        EngineHost.RunFrames(1);
        string ran = "";
        NetSystem.Instance.OpenSystem("描述", "好", "不", () => ran += "sure", () => ran += "cancel");
        Assert.Equal("描述|好|不", Dialog());
        EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
        Assert.Equal("sure", ran);
        Assert.Null(Dialog());
        NetSystem.Instance.OpenSystem("描述", "好", "不", () => ran += "sure", () => ran += "cancel");
        EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Cancel"));
        Assert.Equal("surecancel", ran);
        Assert.Null(Dialog());
        // The trailing false hides the cancel button, which Dialog shows as "-". Tapping Sure with
        // null callbacks raises no exception.
        NetSystem.Instance.OpenSystem("重连失败", "确认", string.Empty, null, null, false);
        Assert.Equal("重连失败|确认|-", Dialog());
        EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
        Assert.Null(Dialog());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// The null check covers the time before any reconnect has set ReconnectScript.
    /// </summary>
    static bool Connecting() { return Commons.Instance.ReconnectScript != null && Commons.Instance.ReconnectScript.BackObj.activeSelf; }

    [Fact]
    public void NoNetworkEndsTheHeartbeatAndCarrierAfterWifiReconnects()
    {
        GameServer server = Harness.LoggedIn();
        string saved = "login mode 1 uid " + PlayerPrefs.GetInt("uid") + ": role";
        // Moving to carrier data makes the client log in again with its saved ticket, recorded
        // once as a mode 1 login.
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Harness.RunUntil(() => Harness.Count(server, saved) == 1);
        Assert.True(Connecting());
        Harness.Wait(2.5f);                                // Commons.ConnectSuccess hides the canvas after 2 s
        Assert.False(Connecting());
        Harness.Wait(10);
        // One heartbeat goes out in the 10 s after reconnecting.
        Assert.Equal(1, Harness.Count(server, "packet 2/0"));
        Application.internetReachability = NetworkReachability.NotReachable;
        // Losing the network opens the dialog within 1.5 s and ends the heartbeat: the count is
        // still 1 after another 20 s.
        Harness.Wait(1.5f);
        Assert.Equal("与服务器连接中断，是否重新连接？|重新连接|返回登录", Dialog());
        Harness.Wait(20);
        Assert.Equal(1, Harness.Count(server, "packet 2/0"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DroppedConnectionReconnectsWithTheSavedTicketOrGivesUpAfterFourTries()
    {
        GameServer server = Harness.LoggedIn();
        string saved = "login mode 1 uid " + PlayerPrefs.GetInt("uid") + ": role";
        int fails = 0;
        // Counts connect failures. The handler is removed in finally so it does not stay on the
        // shared singleton after the test.
        DELE_VOID onFail = () => fails++;
        Singleton<ClientNetwork>.Instance.onConnectFail += onFail;
        try
        {
            server.StopTcp();
            Harness.RunUntil(() => Dialog() != null);
            Assert.Equal("与服务器连接中断，是否重新连接？|重新连接|返回登录", Dialog());
            // TCP is back before Sure is tapped, so the reconnect succeeds with the saved ticket.
            server.StartTcp();
            EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
            Harness.RunUntil(() => Harness.Count(server, saved) == 1);
            Assert.True(Connecting());
            Harness.Wait(2.5f);
            Assert.False(Connecting());

            server.StopTcp();
            Harness.RunUntil(() => Dialog() != null);
            EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
            // With TCP down, the retries fail: three by 5 s while the reconnect canvas shows, and
            // the fourth by 7 s. After that the canvas hides and the give-up dialog appears
            // without a cancel button.
            Harness.Wait(5);
            Assert.Equal(3, fails);
            Assert.True(Connecting());
            Assert.Null(Dialog());
            Harness.Wait(2);
            Assert.Equal(4, fails);
            Assert.False(Connecting());
            Assert.Equal("重连失败，返回登录界面！|确认|-", Dialog());
            EngineHost.Tap(GameObject.Find("NetSystem/NetSystemObj/Sure"));
            // Sure on the give-up dialog goes back to the login screen.
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<LoginMain>());
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            Singleton<ClientNetwork>.Instance.onConnectFail -= onFail;
        }
    }
}
