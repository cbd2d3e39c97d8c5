using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>One suit in the wardrobe; a tap selects it.</summary>
public class ClothSelect : MonoBehaviour, IPointerClickHandler
{
    public int iClothId;
    /// <summary>1: a suit that has no pieces.</summary>
    public byte byLevel;
    /// <summary>Greys the suit's picture while it is not owned.</summary>
    public SetGray GrayScript;
    /// <summary>The suit's selection frame, shining while it is selected.</summary>
    public ClothSelFrameShine SelFrameShine;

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

    /// <summary>
    /// 选中:选择框闪烁,之前选中的停止
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        ClothSelects selects = ClothPanel.Instance.ClothChangeScript.ClothSelectsScript;
        if (selects.SelClothSelect != null)
            selects.SelClothSelect.SelFrameShine.StopScale();
        selects.SelClothSelect = this;
        SelFrameShine.StartScale();
    }
}
