// Stand-in for the game's servers: the small state they answer from. Each feature adds what it
// needs (roles, tickets, activation codes, owned clothes, ...).
using System.Collections.Generic;

public partial class State
{
    /// <summary>The ticket the game server gave each uid at login; the web routes check signs with it.</summary>
    public Dictionary<uint, uint> Tickets = new Dictionary<uint, uint>();
}
