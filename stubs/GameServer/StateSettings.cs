// Stand-in for the game's servers: the feedback the web server has received.
using System.Collections.Generic;

public partial class State
{
    public class Feedback
    {
        public uint Uid;
        public string Nickname, Content, Channel;
    }

    public readonly List<Feedback> Feedbacks = new List<Feedback>();
}
