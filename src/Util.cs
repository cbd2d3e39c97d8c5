using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Util
{
    /// <summary>Seconds since 1970-01-01 UTC.</summary>
    public static long GetTimeStamp()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// The request sign the web servers check: "uid_time_md5", where md5 is the lower-case hex MD5
    /// of "uid_time_ticket" with the uid and ticket the game server gave at login.
    /// </summary>
    public static string CreatSign()
    {
        string uid = PlayerPrefs.GetInt("uid").ToString();
        string time = GetTimeStamp().ToString();
        string ticket = PlayerPrefs.GetInt("ticket").ToString();
        return uid + "_" + time + "_" + Md5(uid + "_" + time + "_" + ticket);
    }

    public static string Md5(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }

    /// <summary>
    /// Writes the texture as an image file named name under persistentDataPath (the channel SDKs
    /// share files) and hands the file's path to callback.
    /// </summary>
    public static void ShareTextureBlender(Texture texture, string name, DELE_VOID_STRING callback)
    {
        string path = Application.persistentDataPath + "/" + name;
        File.WriteAllBytes(path, ((Texture2D)texture).EncodeToJPG());
        Debug.Log("----ShareTextureBlender:" + path);
        if (callback != null)
            callback(path);
    }
}
