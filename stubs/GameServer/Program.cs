// Stand-in for the game's servers, as a program: it listens on this machine at the ports the
// game's settings name (CurrentBundleVersion) and prints every request and packet. Typed commands:
// "stop" closes the game server's socket side (dropping every connection), "start" opens it again,
// "pause" keeps the connections but answers no packet until "resume", "quit" ends.
using System;

public static class ServerProgram
{
    public static int Main(string[] args)
    {
        var server = new GameServer(CurrentBundleVersion.httpport, CurrentBundleVersion.serverport);
        server.Start();
        Console.WriteLine("Game server stand-in on http " + server.HttpPort + ", tcp " + server.TcpPort + " (stop, start, quit).");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim() == "stop") server.StopTcp();
            else if (line.Trim() == "start") server.StartTcp();
            else if (line.Trim() == "pause") server.Paused = true;
            else if (line.Trim() == "resume") server.Paused = false;
        }
        server.Stop();
        return 0;
    }
}
