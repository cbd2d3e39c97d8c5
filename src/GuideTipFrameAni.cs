using UnityEngine;

/// <summary>The guide's blinking highlight frame.</summary>
public class GuideTipFrameAni : MonoBehaviour
{
    public void CancalAni()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }
}
