using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TinyTeam.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host example does, against a fresh game server stand-in on free ports,
/// in a fresh persistent-data folder; runs frames until something has happened.
/// </summary>
public static class Harness
{
    public static GameServer Server;

    public static GameServer Boot()
    {
        string channel = AndroidDevice.Channel;     // a test may boot another channel's build
        Reset();
        AndroidDevice.Channel = channel;
        int http = FreePort(), tcp = FreePort();
        while (tcp == http) tcp = FreePort();       // a port just let go can be handed out again at once
        CurrentBundleVersion.httpport = http;
        CurrentBundleVersion.serverport = tcp;
        CurrentBundleVersion.serverip = "127.0.0.1";
        CurrentBundleVersion.webGameServerIp = "http://127.0.0.1:" + http + "/";
        CurrentBundleVersion.webServerIp = "http://127.0.0.1:" + http + "/web/";
        CurrentBundleVersion.download = "http://127.0.0.1:" + http + "/download";
        Server = new GameServer(http, tcp);
        Server.Start();
        Program.Boot(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
        return Server;
    }

    /// <summary>Boots, then logs in through the login screen as an ALIGAME channel user would.</summary>
    public static GameServer LoggedIn()
    {
        GameServer server = Boot();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        // the SDK's login answer, as ALIGAMEPlugin.LoginSuccess hands it on
        ChannelMgr.Instance.DispatchLogin("ali-7");
        RunUntil(() => PlayerPrefs.GetInt("uid") != 0);
        EngineHost.RunFrames(1);
        return server;
    }

    /// <summary>How many of the server's records start with prefix.</summary>
    public static int Count(GameServer server, string prefix)
    {
        lock (server.Records) return server.Records.Count(r => r.StartsWith(prefix));
    }

    /// <summary>Empties the scene, the game's static state, the device's settings and the log between tests.</summary>
    public static void Reset()
    {
        if (Server != null) Server.Stop();
        Server = null;
        EngineHost.Reset();
        TTUIPage.ClearAllPages();
        typeof(NetLinkerWaitMgr).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        lock (AndroidDevice.Calls) AndroidDevice.Calls.Clear();
        AndroidDevice.PaysPaid = false;
        AndroidDevice.Channel = Environment.GetEnvironmentVariable("CHANNEL") ?? "ALIGAME";
        AndroidDevice.User = string.Empty;
        AndroidDevice.WeChatInstalled = true;
        lock (UnityEngine.Debug.Lines) UnityEngine.Debug.Lines.Clear();
        UnityEngine.Debug.Quiet = true;
    }

    /// <summary>Runs frames (letting real time pass for the servers) until the condition holds.</summary>
    public static void RunUntil(Func<bool> condition, float seconds = 10)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < end, "timed out waiting");
            EngineHost.Frame();
            Thread.Sleep(1);
        }
    }

    /// <summary>Runs frames for that much game time, letting replies arrive.</summary>
    public static void Wait(float seconds) { Commands.Wait(seconds); }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
