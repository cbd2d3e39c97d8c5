using System.Collections.Generic;
using TinyTeam.UI;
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

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //衣柜在街道页上打开,并带衣柜页(金币钻石)
        TTUIPage.ShowPage<UIStreetMainPage>();
        TTUIPage.ShowPage<UIClothMainPage>();
    }
}
