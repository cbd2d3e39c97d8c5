using System.Collections.Generic;
using UnityEngine;

/// <summary>The wardrobe panel.</summary>
public class ClothPanel : MonoBehaviour
{
    public static ClothPanel Instance;
    /// <summary>1 while a girl's clothes are shown, else all clothes.</summary>
    public byte byWtichPanel;
    public Dictionary<int, GirlWear> Dic_GirlWear = new Dictionary<int, GirlWear>();
    public ClothChange ClothChangeScript;
    public ClothUnlockShow ClothUSScript;
}
