// Stand-in for the game's servers: the small state they answer from. Each feature adds what it
// needs (roles, tickets, activation codes, owned clothes, ...).
public partial class State
{
}
