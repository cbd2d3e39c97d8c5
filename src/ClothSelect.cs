using UnityEngine;

/// <summary>One suit in the wardrobe.</summary>
public class ClothSelect : MonoBehaviour
{
    public int iClothId;
    /// <summary>1: a suit that has no pieces.</summary>
    public byte byLevel;
    /// <summary>Greys the suit's picture while it is not owned.</summary>
    public SetGray GrayScript;

    public byte GetLevel
    {
        get { return byLevel; }
    }

    /// <summary>
    /// 拥有即解锁(去灰)
    /// </summary>
    public void AutoUnLock(int count, byte spEvent)
    {
        GrayScript.SetGrayBy(count <= 0);
    }
}
