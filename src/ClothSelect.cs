using UnityEngine;

/// <summary>One suit in the wardrobe.</summary>
public class ClothSelect : MonoBehaviour
{
    public int iClothId;

    public byte GetLevel
    {
        get { throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes"); }
    }

    public void AutoUnLock(int count, byte spEvent)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
