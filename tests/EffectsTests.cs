/*
 * Exercises a demo effects panel: reward droplets that fly to a target and pulse it, a
 * frame-by-frame sprite animation, a timed button icon animation, and grey-material switching.
 * Open boots the engine, clears the captured debug lines and sets GameMain.Instance if it is
 * missing. It then builds the panel by command, and tests tap its buttons and step frames or time.
 * Timing checks sample the state after fixed waits, asserting which frame or scale is current at
 * that moment.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    static GameObject Open()
    {
        Harness.Boot();
        // Clearing under the list's lock leaves only this test's lines, which the Assert.Single
        // checks rely on.
        lock (UnityEngine.Debug.Lines) UnityEngine.Debug.Lines.Clear();
        if (GameMain.Instance == null) GameMain.Instance = UnityEngine.Object.FindObjectOfType<GameMain>();
        Commands.Run("open Effects/EffectsPanel");
        return GameObject.Find("EffectsPanel(Clone)");
    }

    static void Tap(string path) { EngineHost.Tap(GameObject.Find(path)); EngineHost.Frame(); }
    static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    /// <summary>
    /// overrideSprite is the sprite actually displayed, which may differ from the Image's base
    /// sprite.
    /// </summary>
    static string Shown(string path) { return Get<Image>(path).overrideSprite.name; }

    [Fact]
    public void RewardDropletsTakeTheColourFlyToTheTargetPulseItAndEndTheEffect()
    {
        Open();
        Tap("Reward/BtnColor");
        RewardEffectPer[] drops = Get<RewardEffect>("Reward/RewardEffect").arr_RewardEffectPers;
        Assert.Equal(5, drops.Length);
        // The colour button gives red to all five droplets.
        Assert.All(drops, d => Assert.Equal(Color.red, d._particleSystem.startColor));
        Tap("Reward/BtnMove");
        // Starting the move removes the Animator from the effect object.
        Assert.Null(Get<Animator>("Reward/RewardEffect"));
        Transform target = GameObject.Find("Reward/Target").transform, money = GameObject.Find("Reward/Money").transform;
        float targetMax = 1, moneyMax = 1;
        // Over 45 frames the test keeps the largest scale of target and money. Both must exceed
        // 1.1 to show each pulsed, and the effect object must be gone.
        for (int i = 0; i < 45; i++)
        {
            EngineHost.Frame();
            targetMax = Math.Max(targetMax, target.localScale.x);
            moneyMax = Math.Max(moneyMax, money.localScale.x);
        }
        Assert.Null(GameObject.Find("Reward/RewardEffect"));
        Assert.True(targetMax > 1.1f && moneyMax > 1.1f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RewardRules_ColourWaitsForStart_LandingTimes_NoMoneyCounter_PulsesDoNotAddUp()
    {
        Harness.Boot();
        var panel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Effects/EffectsPanel"));
        RewardEffect fx = panel.GetComponentInChildren<RewardEffect>();
        // SetColor runs as a coroutine, so the colour is checked only after two frames.
        fx.StartCoroutine(fx.SetColor(Color.black));
        EngineHost.RunFrames(2);
        Assert.All(fx.arr_RewardEffectPers, d => Assert.Equal(Color.black, d._particleSystem.startColor));

        BigScale target = panel.transform.Find("Reward/Target").GetComponent<BigScale>();
        Transform money = panel.transform.Find("Reward/Money");
        // With null as the second argument no money counter is pulsed, so money stays at scale
        // one.
        fx.SetPos(target, null);
        fx.StartMove();
        // At 0.48 s all five droplets still exist. By 0.84 s the effect is destroyed (false under
        // Unity's null check), and by 1.14 s the target is back at scale one.
        Harness.Wait(0.48f);
        Assert.Equal(5, fx.GetComponentsInChildren<RewardEffectPer>().Length);
        Harness.Wait(0.36f);
        Assert.False(fx);
        Assert.Equal(Vector3.one, money.localScale);
        Harness.Wait(0.3f);
        Assert.Equal(Vector3.one, target.transform.localScale);

        // Two StartBig calls 0.06 s apart must not stack: the peak stays within 1.15 to 1.2, and
        // 12 frames later the scale is exactly one.
        target.StartBig();
        Harness.Wait(0.06f);
        target.StartBig();
        float max = 0;
        for (int i = 0; i < 12; i++) { EngineHost.Frame(); max = Math.Max(max, target.transform.localScale.x); }
        Assert.InRange(max, 1.15f, 1.2001f);
        Assert.Equal(Vector3.one, target.transform.localScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SpriteAnimationLoadsTheFramesInOrderAndPlaysThemOnce()
    {
        Open();
        Tap("Frames/BtnLoad");
        var anim = Get<UGUISpriteAnimation>("Frames/Anim");
        Assert.Equal(new[] { "SpriteAni/Star1", "SpriteAni/Star2", "SpriteAni/Star3" }, anim.SpriteFrames.Select(s => s.name));
        Assert.Single(UnityEngine.Debug.Lines, l => l == "frames loaded: SpriteAni/Star1, SpriteAni/Star2, SpriteAni/Star3");
        Tap("Frames/BtnStartAni");
        // After 0.3 s the second frame shows. By 0.8 s play has ended back on the first frame,
        // with the finish line logged once.
        Harness.Wait(0.3f);
        Assert.Equal("SpriteAni/Star2", Shown("Frames/Anim"));
        Harness.Wait(0.5f);
        Assert.False(anim.IsPlaying);
        Assert.Equal("SpriteAni/Star1", Shown("Frames/Anim"));
        Assert.Single(UnityEngine.Debug.Lines, l => l == "sprite animation finished");
    }

    [Fact]
    public void SpriteAnimationRules_LoopWraps_ReverseStopsPastFrameZero_StopAndRewind()
    {
        Open();
        Tap("Frames/BtnLoad");
        var anim = Get<UGUISpriteAnimation>("Frames/Anim");
        int finished = 0;
        anim.FinishCall = () => finished++;
        anim.Loop = true;
        // At 10 fps each frame lasts 0.1 s, so after 0.34 s a looping three-frame play has wrapped
        // back to Star1 and is still playing.
        anim.FPS = 10;
        Tap("Frames/BtnStartAni");
        Harness.Wait(0.34f);
        Assert.Equal("SpriteAni/Star1", Shown("Frames/Anim"));
        Assert.True(anim.IsPlaying);
        // Reversing from Star1 with Loop on wraps to Star3 after 0.1 s. With Loop then off,
        // stepping back past frame zero stops on Star1 and calls FinishCall once.
        Tap("Frames/BtnPlayReverse");
        Harness.Wait(0.1f);
        Assert.Equal("SpriteAni/Star3", Shown("Frames/Anim"));
        anim.Loop = false;
        Harness.Wait(0.4f);
        Assert.False(anim.IsPlaying);
        Assert.Equal("SpriteAni/Star1", Shown("Frames/Anim"));
        Assert.Equal(1, finished);

        // After rewinding, 0.16 s later shows Star2, and Stop returns to Star1 without a further
        // finish call.
        Tap("Frames/BtnRewind");
        Harness.Wait(0.16f);
        Assert.Equal("SpriteAni/Star2", Shown("Frames/Anim"));
        Tap("Frames/BtnStop");
        Assert.False(anim.IsPlaying);
        Assert.Equal("SpriteAni/Star1", Shown("Frames/Anim"));
        Assert.Equal(1, finished);
    }

    [Fact]
    public void ButtonFrameAnimationStepsThroughTheFramesBackToTheFirstAndFlagsTheTip()
    {
        Open();
        // A MainBtnsCtr instance is installed so bIsComputeTip can be read once the animation
        // ends.
        MainBtnsCtr.Instance = new GameObject("MainBtns").AddComponent<MainBtnsCtr>();
        Tap("BtnFrame/BtnStart");
        Harness.Wait(0.1f);
        Assert.Equal("ResBtnAni/ShopAni2(Clone)", Shown("BtnFrame/Icon"));
        Harness.Wait(0.3f);
        Assert.Equal("ResBtnAni/ShopAni1(Clone)", Shown("BtnFrame/Icon"));
        // Once back on the first frame, nothing is left scheduled under the name Aning.
        Assert.False(Get<BtnFrameCtr>("BtnFrame").IsInvoking("Aning"));
        Assert.True(MainBtnsCtr.Instance.bIsComputeTip);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ButtonFrameRules_PauseAndCancelStopIt_EachFrameLoadsOnce()
    {
        Open();
        MainBtnsCtr.Instance = new GameObject("MainBtns").AddComponent<MainBtnsCtr>();
        var ctr = Get<BtnFrameCtr>("BtnFrame");
        Tap("BtnFrame/BtnStart");
        Harness.Wait(0.1f);
        // Later checks use Assert.Same, so they compare the sprite object itself, not just its
        // name.
        Sprite second = Get<Image>("BtnFrame/Icon").sprite;
        Assert.Equal("ResBtnAni/ShopAni2(Clone)", second.name);
        // Pausing keeps the current sprite and leaves the tip flag unset. Starting again after the
        // pause does not change the sprite within 0.1 s, and CancalAning clears the schedule.
        Tap("BtnFrame/BtnPause");
        Harness.Wait(0.3f);
        Assert.Same(second, Get<Image>("BtnFrame/Icon").sprite);
        Assert.False(MainBtnsCtr.Instance.bIsComputeTip);

        Tap("BtnFrame/BtnStart");
        Harness.Wait(0.1f);
        Assert.Same(second, Get<Image>("BtnFrame/Icon").sprite);
        ctr.CancalAning();
        Assert.False(ctr.IsInvoking("Aning"));
    }

    [Fact]
    public void ButtonFrameStartedAgainWhileRunningRestartsAtOneSpeed()
    {
        Open();
        MainBtnsCtr.Instance = new GameObject("MainBtns").AddComponent<MainBtnsCtr>();
        Tap("BtnFrame/BtnStart");
        Harness.Wait(0.1f);
        // A second start 0.1 s in restarts the sequence. ShopAni2 shows 0.1 s later and ShopAni3
        // 0.08 s after that, so the steps keep their usual pace rather than running twice as fast.
        Tap("BtnFrame/BtnStart");
        Harness.Wait(0.1f);
        Assert.Equal("ResBtnAni/ShopAni2(Clone)", Shown("BtnFrame/Icon"));
        Harness.Wait(0.08f);
        Assert.Equal("ResBtnAni/ShopAni3(Clone)", Shown("BtnFrame/Icon"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GreySetsTheGreyMaterialsAndRedZeroAndWhiteUndoesIt()
    {
        Open();
        Tap("Gray/BtnGrey");
        Graphic[] graphics = { Get<Image>("Gray/Img1"), Get<Image>("Gray/Img2"), Get<RawImage>("Gray/Raw") };
        // Both Images get the ETC1 grey material and the RawImage the plain one, and all three are
        // tinted (0,1,1).
        Assert.Equal(new[] { "AlriZa_DefaultETC1-UI-RChannelAsGray", "AlriZa_DefaultETC1-UI-RChannelAsGray", "AlriZa_UI-RChannelAsGray" },
            graphics.Select(g => g.material.name));
        Assert.All(graphics, g => Assert.Equal(new Color(0, 1, 1), g.color));
        Tap("Gray/BtnWhite");
        // After White all three graphics still use a grey material but their colour is white
        // again.
        Assert.Equal(3, graphics.Count(g => g.material.name.EndsWith("RChannelAsGray") && g.color == Color.white));
    }
}
