using System;

/// <summary>
/// Where the game's servers are. Every address points at this machine: the host is GAME_HOST
/// (default 127.0.0.1), the web servers listen on GAME_HTTP_PORT (8200) and the game server on
/// GAME_TCP_PORT (8201).
/// </summary>
public static class CurrentBundleVersion
{
    public static string serverip = Setting("GAME_HOST", "127.0.0.1");
    public static int serverport = int.Parse(Setting("GAME_TCP_PORT", "8201"));
    public static int httpport = int.Parse(Setting("GAME_HTTP_PORT", "8200"));
    /// <summary>The web game server; callers append a route such as "user/image".</summary>
    public static string webGameServerIp = "http://" + serverip + ":" + httpport + "/";
    /// <summary>The web server (feedback).</summary>
    public static string webServerIp = "http://" + serverip + ":" + httpport + "/web/";
    /// <summary>The download server; callers append "/chinamovie/...".</summary>
    public static string download = "http://" + serverip + ":" + httpport + "/download";
    /// <summary>The client version sent with every login.</summary>
    public static string Bundle = "1.0.0";

    static string Setting(string name, string fallback)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? fallback : value;
    }
}
