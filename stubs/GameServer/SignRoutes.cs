// Stand-in for the game's servers: the sign every signed web request carries, and the mail route
// that the game calls after reconnecting.
using System.Security.Cryptography;
using System.Text;

public partial class GameServer
{
    void AddSign()
    {
        // Hands the props waiting in the role's mail; the game reads nothing from the answer.
        On("mails/props/send", req =>
        {
            uint uid = CheckSign(req);
            return Json("uid", (int)uid);
        });
    }

    /// <summary>
    /// The uid of a signed request: its "sign" is "uid_time_md5" with md5 the lower-case hex MD5 of
    /// "uid_time_ticket", the ticket being the one given to that uid at login.
    /// </summary>
    public uint CheckSign(Request req)
    {
        string sign = req.Field("sign");
        string[] parts = sign == null ? new string[0] : sign.Split('_');
        uint uid;
        State.Role role;
        if (parts.Length != 3 || !uint.TryParse(parts[0], out uid))
            throw new RouteError(1001, "no sign");
        if (!State.Roles.TryGetValue(uid, out role) || Md5(parts[0] + "_" + parts[1] + "_" + role.Ticket) != parts[2])
            throw new RouteError(1002, "bad sign");
        return uid;
    }

    static string Md5(string text)
    {
        var sb = new StringBuilder();
        using (MD5 md5 = MD5.Create())
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                sb.Append(b.ToString("x2"));
        return sb.ToString();
    }
}
