// The host example: it does Unity's part and no more. It sets the engine stand-in's paths and
// settings, registers the prefabs the scripts load, creates the start scene, runs frames and reads
// typed commands (see Commands). With --server it also runs the game server stand-in in-process.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static GameServer Server;

    public static int Main(string[] args)
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "persist");
        if (Array.IndexOf(args, "--server") >= 0)
        {
            Server = new GameServer(CurrentBundleVersion.httpport, CurrentBundleVersion.serverport);
            Server.Start();
        }
        Boot(data);
        EngineHost.Frame();
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true };
        reader.Start();
        Console.WriteLine("Type a command (open, tap, type, send, key, net, wait, show, prefs, server, quit).");
        while (!Application.quitRequested)
        {
            string command;
            if (lines.TryTake(out command, (int)(EngineHost.FrameStep * 1000)))
            {
                if (!Commands.Run(command)) break;
            }
            else if (lines.IsCompleted) break;
            else EngineHost.Frame();
        }
        EngineHost.Quit();
        for (int i = 0; i < 250 && WWW.Pending > 0; i++) Thread.Sleep(20);
        if (Server != null) Server.Stop();
        return 0;
    }

    /// <summary>What Unity does before the first frame: settings, prefabs, the start scene.</summary>
    public static void Boot(string persistentDataPath)
    {
        Application.persistentDataPath = persistentDataPath;
        Application.streamingAssetsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        Prefabs.RegisterAll();
        StartScene.Build();
    }
}
