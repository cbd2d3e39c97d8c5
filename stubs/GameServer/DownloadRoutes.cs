// Stand-in for the download server (the movie, photo and voice packages under download/chinamovie/,
// download/chinaphoto/ and download/myvoice/, each "<name>.o") and for the game server's answer to
// the download path (3/14). The packages are made from their names; a name the server does not
// have answers HTTP 404.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ProtoMain;

public partial class GameServer
{
    /// <summary>A file the download server does not have: answered with the HTTP status 404.</summary>
    public class FileNotFound : RouteError
    {
        public FileNotFound(string path) : base(404, "no file " + path) { }
    }

    /// <summary>The packages the download server has, by folder, and their sizes.</summary>
    public static readonly Dictionary<string, string[]> Packages = new Dictionary<string, string[]>
    {
        { "chinamovie", new[] { "date1_1", "date1_2", "date2_1" } },
        { "chinaphoto", new[] { "xz1_1", "xz1_2", "xz1_3" } },
        { "myvoice", new[] { "voice1_1", "voice1_2", "voice1_3" } },
    };
    static readonly Dictionary<string, int> PackageSizes = new Dictionary<string, int>
    {
        { "chinamovie", 256 * 1024 }, { "chinaphoto", 32 * 1024 }, { "myvoice", 16 * 1024 },
    };

    void AddDownload()
    {
        foreach (string folder in Packages.Keys)
        {
            string f = folder;
            On("download/" + f, req => Package(f, Path.GetFileNameWithoutExtension(req.Path)));
        }
        // The download path: the package to download for a movie (type 1) or photo (type 2) the
        // game lacks, with its size (0 when the server does not have it).
        On(3, 14, (session, packet) =>
        {
            CTS_DownLoadPath ask = Read<CTS_DownLoadPath>(packet);
            string folder = ask.type == 2 ? "chinaphoto" : "chinamovie";
            int size = System.Array.IndexOf(Packages[folder], ask.name) >= 0 ? PackageSizes[folder] : 0;
            Record("download path type " + ask.type + " " + ask.name + ": " + size + " bytes");
            session.Send(new STC_DownLoadPath { type = ask.type, name = ask.name, size = size }, 3, 14);
        });
    }

    /// <summary>The package's bytes: the MD5 of "folder/name" repeated to the folder's size.</summary>
    public static byte[] Package(string folder, string name)
    {
        if (System.Array.IndexOf(Packages[folder], name) < 0)
            throw new FileNotFound(folder + "/" + name + ".o");
        byte[] hash;
        using (MD5 md5 = MD5.Create()) hash = md5.ComputeHash(Encoding.UTF8.GetBytes(folder + "/" + name));
        byte[] bytes = new byte[PackageSizes[folder]];
        for (int i = 0; i < bytes.Length; i++) bytes[i] = hash[i % hash.Length];
        return bytes;
    }
}
