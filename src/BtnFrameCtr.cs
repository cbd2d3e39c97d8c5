/*
 * Plays a one-shot sprite animation on a button icon by stepping through frames loaded from
 * Resources under "ResBtnAni/" plus the animation name and a 1-based frame number. StartAni resets
 * the timer and step, then schedules Aning repeatedly; each call adds fAddTime to a timer and
 * advances one frame once the timer reaches 1. Loaded sprites are cached by frame number, so each
 * is instantiated only once. After the last frame it returns to frame 1, cancels itself and sets
 * the main buttons' tip flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnFrameCtr : MonoBehaviour {
    /// <summary>
    /// 动画图标
    /// </summary>
    public Image iconImg;
    /// <summary>
    /// 多少个图片
    /// </summary>
    public byte byFrameCount;
    /// <summary>
    /// 动画名称
    /// </summary>
    public string strAniName;
    /// <summary>
    /// 每帧增加时间
    /// </summary>
    public float fAddTime;
    /// <summary>
    /// 计时
    /// </summary>
    private float f_timer;
    /// <summary>
    /// 记录播放到哪一帧了
    /// </summary>
    private byte by_step;
    /// <summary>
    /// Cache of instantiated sprites keyed by 1-based frame number, filled lazily the first time
    /// each frame is shown.
    /// </summary>
    private Dictionary<byte, Sprite> dic_img = new Dictionary<byte, Sprite>();
    // Use this for initialization
    void Start() {
        by_step = 1;
    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// 开始播放动画
    /// </summary>
    public void StartAni() {
        f_timer = 0;
        by_step = 1;
        CancelInvoke("Aning");
        // Cancelling first keeps a second StartAni from stacking another repeating call.
        InvokeRepeating("Aning", 0, Time.deltaTime);
    }
    /// <summary>
    /// 正在播放动画
    /// </summary>
    private void Aning() {
        // With fAddTime 0.25 the timer reaches 1 on every fourth call, so the frame changes every
        // fourth call.
        f_timer += fAddTime;
        if (f_timer >= 1) {
            by_step++;
            // With byFrameCount 4 the steps go 2, 3, 4, then 5 wraps to 1, which ends the cycle
            // with frame 1 shown.
            if (by_step>byFrameCount) {
                by_step = 1;
                if (!dic_img.ContainsKey(by_step)) {
                    Sprite temp = GameObject.Instantiate(Resources.Load("ResBtnAni/"+strAniName + by_step, typeof(Sprite))) as Sprite;
                    dic_img.Add(by_step, temp);
                }

                
               CancalAning();
                iconImg.sprite = dic_img[by_step];
               MainBtnsCtr.Instance.bIsComputeTip = true;
            }
            else {
                if (!dic_img.ContainsKey(by_step)) {
                    Sprite temp = GameObject.Instantiate(Resources.Load("ResBtnAni/" + strAniName + by_step, typeof(Sprite))) as Sprite;
                    dic_img.Add(by_step, temp);
                }
                iconImg.sprite = dic_img[by_step];
            }
            f_timer = 0;
        }
    }
    /// <summary>
    /// 取消动画播放
    /// </summary>
    public void CancalAning() {
        CancelInvoke("Aning");
    }
    /// <summary>
    /// 暂停动画播放
    /// </summary>
    public void PuaseAning() {
        CancelInvoke("Aning");
    }
}
