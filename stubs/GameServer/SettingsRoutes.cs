// Stand-in for the game's servers: the settings screen's calls. An avatar change comes twice: signed
// to the web game server's "user/image" and as CTS_SetHead (3/15) on the socket, answered with
// STC_SetHead; both set the role's avatar. Feedback goes to the web server's "web/feedback/" with
// the sign and is kept with its nickname, content and channel.
using ProtoMain;

public partial class GameServer
{
    void AddSettings()
    {
        On("user/image", req =>
        {
            uint uid = CheckSign(req);
            byte image;
            if (!byte.TryParse(req.Field("image"), out image))
                throw new RouteError(1003, "bad image");
            State.Roles[uid].Head = image;
            return Json("image", (int)image);
        });
        On(3, 15, (session, packet) =>
        {
            CTS_SetHead set = Read<CTS_SetHead>(packet);
            var reply = new STC_SetHead { type = set.type, id = set.id };
            State.Role role;
            if (State.Roles.TryGetValue(session.Uid, out role)) role.Head = set.id;
            else reply.result = 1;
            session.Send(reply, 3, 15);
        });
        On("web/feedback", req =>
        {
            uint uid = CheckSign(req);
            string content = req.Field("content");
            if (string.IsNullOrEmpty(content))
                throw new RouteError(1004, "no content");
            State.Feedbacks.Add(new State.Feedback { Uid = uid, Nickname = req.Field("nickname"), Content = content, Channel = req.Field("channel") });
            return Json("id", State.Feedbacks.Count);
        });
    }
}
