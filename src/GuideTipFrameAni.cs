using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The guide's highlight frame: it blinks while it is shown, until CancalAni leaves it steady.
/// </summary>
public class GuideTipFrameAni : MonoBehaviour
{
    /// <summary>
    /// 闪烁间隔
    /// </summary>
    private const float fBlinkTime = 0.4f;

    // Each showing starts the blink again.
    void OnEnable()
    {
        CancelInvoke("Blink");
        InvokeRepeating("Blink", fBlinkTime, fBlinkTime);
    }

    void Blink()
    {
        GetComponent<Image>().enabled = !GetComponent<Image>().enabled;
    }

    /// <summary>
    /// Stops the blink with the frame drawn.
    /// </summary>
    public void CancalAni()
    {
        CancelInvoke("Blink");
        GetComponent<Image>().enabled = true;
    }
}
