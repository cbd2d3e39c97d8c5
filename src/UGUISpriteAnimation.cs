/*
 * Frame animation for a UI Image. Update advances a frame index at FPS frames per second, forward
 * or backward, and shows the matching sprite from SpriteFrames. At either end it wraps when Loop
 * is set, or otherwise stops through PuaseAning, which resets to frame 0 and calls FinishCall.
 * AddSprites can fill SpriteFrames by loading sprites one path at a time, with each load's
 * callback starting the next, and then hands the finished array to the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class UGUISpriteAnimation : MonoBehaviour {
    Image ImageSource;
    int mCurFrame = 0;
    float mDelta = 0f;
    public Sprite[] SpriteFrames;
    /// <summary>
    /// The caller's callback for the current AddSprites batch; it is cleared once the batch
    /// finishes.
    /// </summary>
    private OptionalSingleParams mLoadCall = null;
    /// <summary>
    /// 当前是否正在播放
    /// </summary>
    public bool IsPlaying = false;
    /// <summary>
    /// 是否自动播放
    /// </summary>
    public bool AutoPlay = false;
    public bool Loop = false;

    public bool isSetNativeSize = false;

    /// <summary>
    /// 播放速度
    /// </summary>
    public float FPS = 5;
    public int FrameCount {
        get {
            return SpriteFrames.Length;
        }
    }
    public bool Foward = true;
    /// <summary>
    /// 播放完成后的回调
    /// </summary>
    public DELE_VOID FinishCall = null;

    /// <summary>
    /// Paths still waiting to load, taken from the front.
    /// </summary>
    private List<string> reStr = new List<string>();

    private List<Sprite> listSpriteFrames = new List<Sprite>();

    void Awake() {
        ImageSource = GetComponent<Image>();
    }
    void Start() {
        if(AutoPlay) {
            StartAni();
        } else {
            IsPlaying = false;
        }
    }

    /// <summary>
    /// args must hold at least one path, because reStr[0] throws on an empty list.
    /// </summary>
    public void AddSprites(OptionalSingleParams mcall, params string[] args) {
        mLoadCall = mcall;
        listSpriteFrames.Clear();
        reStr.Clear();
        reStr.AddRange(args);
        string path = reStr[0];
        reStr.RemoveAt(0);
        UIResourceLoadMgr.LoadAsset_Sprite(path, new OptionalSingleParams(LoadFinish), null);
    }

    private void LoadFinish(object o) {
        // Frames keep path order because each load starts only after the previous one finishes; a
        // result that isn't a Sprite adds null.
        listSpriteFrames.Add(o as Sprite);
        if(reStr.Count <= 0) {
            SpriteFrames = listSpriteFrames.ToArray();
            listSpriteFrames.Clear();
            if(mLoadCall != null) {
                mLoadCall(SpriteFrames);
            }
            mLoadCall = null;
        } else {
            string path = reStr[0];
            reStr.RemoveAt(0);
            UIResourceLoadMgr.LoadAsset_Sprite(path, new OptionalSingleParams(LoadFinish), null);
        }
    }

    void SetSprite(int idx) {
        ImageSource.sprite = this.SpriteFrames[idx];
        if(isSetNativeSize)
            ImageSource.SetNativeSize();
    }

    public void StartAni() {
        IsPlaying = true;
        Foward = true;
    }

    public void PlayReverse() {
        IsPlaying = true;
        Foward = false;
    }
    void Update() {
        if(!IsPlaying || FrameCount == 0)
            return;
        mDelta += Time.deltaTime;
        // With FPS 5, the frame changes once mDelta passes 0.2 s, and resetting mDelta to 0
        // discards any remainder. With FPS 0 the threshold is infinite, so frames never advance.
        if(mDelta > 1f / FPS) {
            mDelta = 0f;
            if(Foward) {
                ++mCurFrame;
            } else {
                --mCurFrame;
            }
            // With 4 frames playing forward, index 3 advances to 4, which wraps to 0 when Loop is
            // set or otherwise stops with frame 0 shown.
            if(mCurFrame >= FrameCount) {
                if(Loop)
                    mCurFrame = 0;
                else {
                    PuaseAning();
                    return;
                }
            } else if(mCurFrame < 0) {
                // Reverse play wraps from below 0 to the last frame, for example to 3 when there
                // are 4 frames.
                if(Loop)
                    mCurFrame = FrameCount - 1;
                else {
                    PuaseAning();
                    return;
                }
            }
            SetSprite(mCurFrame);
        }
    }
    /// <summary>
    /// 暂停动画播放
    /// </summary>
    public void PuaseAning() {
        // Resets to frame 0 as well as stopping, and fires FinishCall each time it is called,
        // whether from Update at an end or directly.
        mCurFrame = 0;
        IsPlaying = false;
        if(SpriteFrames.Length > 0) {
            SetSprite(0);
        }
        if(FinishCall != null) {
            FinishCall();
        }
    }
    /// <summary>
    /// 正常播放动画
    /// </summary>
    public void Resume() {
        // Keeps mCurFrame and direction, so play continues from where it was; after PuaseAning,
        // that is frame 0.
        if(!IsPlaying) {
            IsPlaying = true;
        }
    }
    /// <summary>
    /// 停在第0帧，停止播放
    /// </summary>
    public void Stop() {
        mCurFrame = 0;
        // Needs at least one frame, since there is no length check here.
        SetSprite(mCurFrame);
        IsPlaying = false;
    }
    /// <summary>
    /// 从头播放动画
    /// </summary>
    public void Rewind() {
        mCurFrame = 0;
        SetSprite(mCurFrame);
        // StartAni also sets the direction to forward.
        StartAni();
    }
}
