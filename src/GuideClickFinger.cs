using UnityEngine;

/// <summary>The guide's finger: click and scroll hints.</summary>
public class GuideClickFinger : MonoBehaviour
{
    public void StartClickAni()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }

    public void CancelClicking()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }

    public void StartScroll()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }

    public void CancelScroll()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }
}
