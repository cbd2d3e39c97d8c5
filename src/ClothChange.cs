using UnityEngine;

/// <summary>A girl's clothes in the wardrobe.</summary>
public class ClothChange : MonoBehaviour
{
    public int GirlRealId;
    public ClothSelects ClothSelectsScript;

    public void GetPeaceCount()
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }

    public void GetNPCUnLock()
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
