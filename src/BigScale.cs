using UnityEngine;

/// <summary>A short pulse of the transform's scale.</summary>
public class BigScale : MonoBehaviour
{
    /// <summary>
    /// 放大倍数
    /// </summary>
    private float fBigRate = 1.2f;
    /// <summary>
    /// 放大再缩回的时间
    /// </summary>
    private float fBigTime = 0.2f;
    /// <summary>
    /// 原始大小
    /// </summary>
    private Vector3 oriScale;
    /// <summary>
    /// 计时，小于0时不在放大
    /// </summary>
    private float f_timer = -1;

    void Awake() {
        oriScale = transform.localScale;
    }

    // Update is called once per frame
    void Update() {
        if (f_timer < 0) {
            return;
        }
        f_timer += Time.deltaTime;
        if (f_timer >= fBigTime) {
            f_timer = -1;
            transform.localScale = oriScale;
        } else {
            // Grows to fBigRate at half time, then shrinks back to the original scale.
            transform.localScale = oriScale * (1 + (fBigRate - 1) * (1 - Mathf.Abs(2 * f_timer / fBigTime - 1)));
        }
    }

    /// <summary>
    /// 放大一下
    /// </summary>
    public void StartBig() {
        // A pulse during a pulse starts again from the original scale, so pulses never add up.
        f_timer = 0;
    }
}
