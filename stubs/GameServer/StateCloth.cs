// Stand-in for the game's servers: the wardrobe (each NPC's suits, how much of each the role owns,
// the suit each NPC wears), the role's draw vouchers, and the activation codes with the items they
// give (item ids from the item table), each usable once.
using System.Collections.Generic;

public partial class State
{
    public class Suit
    {
        public int Id, Npc, OwnPiece, TotalPiece, CanGet, Count, SpEvent;
    }

    public readonly List<Suit> Suits = new List<Suit>
    {
        new Suit { Id = 101, Npc = 1, TotalPiece = 10, Count = 1 },
        new Suit { Id = 102, Npc = 1, TotalPiece = 10, Count = 2 },
        new Suit { Id = 103, Npc = 1, OwnPiece = 3, TotalPiece = 10 },
        new Suit { Id = 104, Npc = 1, OwnPiece = 10, TotalPiece = 10 },
        new Suit { Id = 105, Npc = 1, OwnPiece = 10, TotalPiece = 10, CanGet = 4 },
        new Suit { Id = 201, Npc = 2, TotalPiece = 10, Count = 1 },
        new Suit { Id = 202, Npc = 2, OwnPiece = 5, TotalPiece = 10 },
    };
    public readonly Dictionary<int, int> NpcWear = new Dictionary<int, int> { { 1, 101 }, { 2, 201 } };
    public int Vouchers = 3;
    /// <summary>code -> item id, count, item id, count, ...</summary>
    public readonly Dictionary<string, int[]> ActivityCodes = new Dictionary<string, int[]>
    {
        { "WELCOME2017", new[] { 901, 2, 902, 1 } },
        { "XIAOXUE520", new[] { 903, 1 } },
        { "GIFT888", new[] { 902, 3, 904, 5 } },
    };
    public readonly HashSet<string> UsedCodes = new HashSet<string>();
}
