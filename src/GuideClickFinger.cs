using UnityEngine;

/// <summary>
/// The guide's finger: the click hint presses it (its scale shrinks and comes back), the scroll hint
/// slides it up from where it was put and back again, over and over until cancelled.
/// </summary>
public class GuideClickFinger : MonoBehaviour
{
    /// <summary>
    /// 按下时的缩放
    /// </summary>
    private const float fPressScale = 0.8f;
    private const float fClickTime = 0.3f;
    /// <summary>
    /// 滑动距离与每次移动的距离
    /// </summary>
    private const float fScrollLength = 200f;
    private const float fScrollStep = 20f;
    private Vector3 scrollStartPos;
    private float fScrolled;

    public void StartClickAni()
    {
        CancelInvoke("Click");
        InvokeRepeating("Click", fClickTime, fClickTime);
    }

    void Click()
    {
        transform.localScale = transform.localScale == Vector3.one ? Vector3.one * fPressScale : Vector3.one;
    }

    public void CancelClicking()
    {
        CancelInvoke("Click");
        transform.localScale = Vector3.one;
    }

    public void StartScroll()
    {
        CancelScroll();
        scrollStartPos = transform.localPosition;
        fScrolled = 0;
        InvokeRepeating("Scroll", 0.05f, 0.05f);
    }

    void Scroll()
    {
        fScrolled = fScrolled >= fScrollLength ? 0 : fScrolled + fScrollStep;
        transform.localPosition = scrollStartPos + new Vector3(0, fScrolled, 0);
    }

    /// <summary>
    /// Stops the scroll hint and puts the finger back where it started.
    /// </summary>
    public void CancelScroll()
    {
        if (IsInvoking("Scroll"))
            transform.localPosition = scrollStartPos;
        CancelInvoke("Scroll");
    }
}
