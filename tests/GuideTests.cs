/*
 * Drives the in-game guide end to end. Each test logs in with a role whose saved guide step is set
 * on the harness server, feeds tap and wait commands through Commands.Run, and checks the guide
 * canvas's step, tip text, highlight frame and finger. LogIn works like Harness.LoggedIn but seeds
 * the role first, so the client resumes at that step. Saves reads back the steps the client
 * reported to the server. Guide, Step and Text read live from Commons.Instance, so they only work
 * once login has created a guide canvas. Dispose resets the harness after every test because the
 * tests share the game's static state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GuideTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    /// <summary>
    /// Entries starting with "tap " can go straight to Run. Girl and Mission are bare paths that
    /// the tests prefix or extend. Chat and Circle end in a slash so a child path can be appended.
    /// </summary>
    const string Mask = "tap GuideCanvas(Clone)/NextMask", Sure = "tap SystemCamera/SystemCanvas/SystemMessage/Sure";
    const string Girl = "GirlsCanvas(Clone)/Bottom/Missions/ViewPoint/Content/Girl(Clone)", Girl1 = "tap Canvas/TopGroup/Girls/Girl1";
    const string Mission = "MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns";
    const string Chat = "tap MicroChatTwo(Clone)/", Circle = "tap FriendCircleCanvas(Clone)/FriendCircle/", Work = "tap WorkPanel(Clone)/Missions/Mission/Btns/StartWorkBtn";

    /// <summary>
    /// These are read on every access rather than cached. SpecialEvent4 removes the guide canvas
    /// and CreateGuide makes a new one, so a cached reference would go stale.
    /// </summary>
    static GuideCanvas Guide { get { return Commons.Instance.GuideCanvasScript; } }
    static int Step { get { return Commons.Instance.byGuideStep; } }
    static string Text { get { return Guide.ContentTxt.text; } }

    /// <summary>
    /// Commands run strictly in order, so one call forms a single script of taps and waits.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
    }

    /// <summary>Logs in as Harness.LoggedIn does, with a role whose guide was saved at step.</summary>
    static GameServer LogIn(byte step, params byte[] posts)
    {
        GameServer server = Harness.Boot();
        // The role is created and filled before any frame runs, so the login reply already carries
        // the saved step and posts.
        State.Role role = server.State.NewRole("玩家");
        role.Channel = "ALIGAME";
        role.ChannelUid = "ali-7";
        role.Newbie = step;
        // When no posts are given, GirlPosts keeps whatever NewRole set.
        if (posts.Length > 0) role.GirlPosts = posts.ToList();
        EngineHost.RunFrames(2);
        EngineHost.Tap(GameObject.Find("LoginCanvas/LoginBtn"));
        ChannelMgr.Instance.DispatchLogin("ali-7");
        // This waits for the main screen's MainLock instead of the saved uid. The one extra frame
        // afterwards gives the main screen an update before the test reads the guide.
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        EngineHost.RunFrames(1);
        return server;
    }

    static string[] Saves(GameServer server)
    {
        // The lock matches Harness.Count's access to the same list. Each "newbie step N ..."
        // record yields its third word, so "newbie step 48" gives "48", in the order the records
        // were written.
        lock (server.Records) return server.Records.Where(r => r.StartsWith("newbie step")).Select(r => r.Split(' ')[2]).ToArray();
    }

    [Fact]
    public void MainGuideWalksFromItsStartToItsEndSavingItsCheckpoints()
    {
        // Step 0 shows the guide's first tip straight after login.
        GameServer server = LogIn(0);
        Assert.Equal("选择一个你中意的女孩，开始和她的故事吧。", Text);
        Run("open GirlsCanvas");
        // The girl is moved to a known spot so the finger's placement can be checked against it.
        GameObject.Find(Girl).transform.localPosition = new Vector3(120, -300, 0);
        // The two mask taps move the guide on, but the step counter changes only after a delay. It
        // is still 0 at 0.4 s and is 1 by 0.6 s.
        Run(Mask, Mask, "wait 0.4");
        Assert.Equal(0, Step);
        Run("wait 0.2");
        Assert.Equal(1, Step);
        Assert.Equal(new Vector3(120, -300, 0), Guide.GCFScript.transform.localPosition);
        Run("wait 0.3");
        // Another 0.3 s later, the finger has scaled down to 0.8.
        Assert.Equal(Vector3.one * 0.8f, Guide.GCFScript.transform.localScale);

        Run("tap " + Girl, "tap GirlsCanvas(Clone)/Center/StartGame/StartGameBtn", Mask, Girl1, "tap Canvas(Clone)/MIBtn");
        // The mission's guide target gets a fixed size and position, so the tip frame's copy of
        // both can be compared exactly.
        RectTransform target = (RectTransform)GameObject.Find(Mission + "/guideCont").transform;
        target.sizeDelta = new Vector2(160, 60);
        target.localPosition = new Vector3(200, 40, 0);
        Run("wait 0.6");
        Assert.Equal("点击<color=#3bfe52>开始任务</color>吧，这样就能获得感情值，提升女孩的好感噢。", Text);
        Assert.Equal(target.position, Guide.GuideTipFrameAniScript.transform.position);
        Assert.Equal(new Vector2(160, 60), ((RectTransform)Guide.GuideTipFrameAniScript.transform).sizeDelta);

        // This walks the mission, its confirmation, the return and the chat screens until the
        // friend circle opens at step 41.
        Run("tap " + Mission, "wait 0.1", "tap " + Mission, "wait 0.6", Sure, "wait 2.1", "tap " + Mission,
            "tap MissionCanvas(Clone)/Bottom/BottomBar/Bar/ReturnBtn", "wait 0.6", Sure, Mask, "tap Canvas(Clone)/WXBtn",
            Chat + "MesFrame", Chat + "MesFrame", Chat + "SendRecivBtn", Mask, Mask, Mask, Mask, Chat + "SendRecivBtn", Mask,
            Chat + "ReturnBtn", Mask, "tap Canvas(Clone)/PYBtn", "wait 0.2");
        Assert.Equal(41, Step);
        Assert.True(Guide.ScrollTipImg.gameObject.activeSelf);
        // The finger, shown 300 right of the feed's centre, scrolls until the next step cancels it.
        Transform finger = Guide.GCFScript.transform;
        // The feed's centre plus 300 local units, scaled into world space by the finger's parent's
        // lossy scale.
        Vector3 start = FriendCircle.Instance.transform.position + Vector3.Scale(finger.parent.lossyScale, new Vector3(300, 0, 0));
        Assert.True(finger.gameObject.activeSelf);
        // While scrolling, the finger is away from its start. The mask tap cancels the scroll and
        // puts it back.
        Assert.NotEqual(start, finger.position);
        Run(Mask);
        Assert.Equal(start, finger.position);

        Run(Mask, Circle + "Top/Messages/Mask/Content/Message(Clone)/Btns/WordBtn", Circle + "Top/Messages/Mask/Content/Message(Clone)/Btns/DiscussBtn",
            Circle + "SendBtn", Mask, Mask, Circle + "ReturnBtn", Mask, Girl1, Mask, "tap Canvas(Clone)/PhoneBtn",
            "tap PhonePanel(Clone)/Pepole/CallBtn", "wait 0.9", "tap PhonePlaceMainPanel(Clone)/PPP1/Place/NextBtn",
            "tap PhonePlaceMainPanel(Clone)/PPP1/Garden", Mask, Mask, Girl1, "wait 2.1", Mask, "wait 1.1", "tap Canvas(Clone)/WKBtn",
            "wait 0.6", Work, "wait 0.1", Work, "wait 0.6", Sure, "wait 2.1", Work, "tap WorkPanel(Clone)/ReturnBtn", Mask, "wait 0.8");
        Assert.Equal(74, Step);
        Assert.Equal("点击商店", Text);
        // The shop moves 74-80 on: its button, the ShowShop clip's end, the 服装礼物 tab (76, then 77 once
        // its items are listed), the first item's Buy (79, which saves 82) and the back button (80).
        Run("tap Canvas(Clone)/ShopBtn");
        // RunUntil is used instead of a fixed wait because 76 only comes when the clip finishes.
        Harness.RunUntil(() => Step == 76);
        Run("wait 1.1", "tap Shop(Clone)/All/Menu/Grid/ClothButton/Button");
        Assert.Equal(78, Step);
        Run("wait 1.1");
        Assert.Equal("点击购买蛋挞", Text);
        Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy", "tap Shop(Clone)/All/BackButton", "wait 0.4");
        // The back button leaves the step at 81 after 0.4 s. The checkpoint 82 shows up later in
        // Saves.
        Assert.Equal(81, Step);
        Run("wait 1.1", Mask, "tap Canvas(Clone)/BagBtn", Mask, Mask);

        // Step 210 ends the main guide. The change-girl button is shown and every guide overlay is
        // hidden.
        Assert.Equal(210, Step);
        Assert.True(MainBtnsCtr.Instance.ChangeGirlBtnScript.gameObject.activeSelf);
        Assert.False(Guide.NextMaskObj.activeSelf || Guide.BackFrameObj.activeSelf || Guide.BackMaskImg.gameObject.activeSelf);
        // The last save reaches the server after the step changes, so the test waits for it before
        // comparing the whole list. The list includes 16 twice.
        Harness.RunUntil(() => Saves(server).Last() == "210");
        Assert.Equal(new[] { "5", "11", "16", "16", "19", "23", "37", "48", "51", "61", "62", "82", "210" }, Saves(server));
        // The server keeps 210, the value a later login would resume from.
        Assert.Equal(210, server.State.Roles.Values.Single().Newbie);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SideGuidesTakeOverTheTapsAndHandBackToTheMainGuide()
    {
        LogIn(5);
        // The flag is set by hand so SpecialEvent0 runs as if the special-event button existed.
        // The button tap later clears it.
        SpEventButton.Instance.bHasCreateSpG = true;
        Guide.SpecialEvent0();
        // byWitchBlock tells which side guide is running: 1 here, 4 for the data guide, 3 for the
        // calendar, and 100 when none is running.
        Assert.Equal(1, Guide.byWitchBlock);
        Run(Mask);
        Assert.Equal(1, PlayerPrefs.GetInt("SPGuide"));
        Assert.Equal(MainBtnsCtr.Instance.SPETrans.Find("Cont").position, Guide.GuideTipFrameAniScript.transform.position);
        Run("tap Canvas(Clone)/SPEBtn");
        Assert.False(SpEventButton.Instance.bHasCreateSpG || Guide.NextMaskObj.activeSelf);
        // The special day's screen shows the last tip and ends the guide.
        Guide.SpecialEvent3();
        Guide.SpecialEvent4();
        Run("wait 0.1");
        // SpecialEvent4 destroys the canvas. Unity's overloaded == reports a destroyed object as
        // null, which is why the test uses == instead of Assert.Null.
        Assert.True(Commons.Instance.GuideCanvasScript == null);

        // A fresh canvas is made for the next side guides. The wait lets it set itself up.
        Commons.Instance.CreateGuide();
        Run("wait 0.1");
        Guide.StudyEvent0();
        Run(Mask, Mask);
        Assert.Equal("约会中会不断出现能力考验，要时常记得提升自己的能力噢！", Text);
        Run(Mask);
        Guide.DataEvent0();
        Assert.Equal(4, Guide.byWitchBlock);
        Run(Mask, Mask);
        // After the study and data guides, both prefs are set, no side guide runs, and the main
        // step is still the 5 loaded at login.
        Assert.Equal(new[] { 1, 1, 100, 5 }, new[] { PlayerPrefs.GetInt("StudyNew"), PlayerPrefs.GetInt("DataNew"), Guide.byWitchBlock, Step });
        // NextStep then moves the main guide from 5 to 6, which shows it was only paused.
        Guide.NextStep();
        Assert.Equal(6, Step);
        // The special-day guide starts at its first event after another side guide.
        Guide.SpecialEvent0();
        Run(Mask);
        Assert.Equal("今天是个特殊的日子，让我们看看有什么事情发生吧。", Text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CalendarStartsItsGuideTheFirstTimeAndClosesToTheMainScreen()
    {
        // Step 210 means the main guide is finished, so login creates no guide canvas.
        LogIn(210);
        Assert.Null(GameObject.Find("GuideCanvas(Clone)"));
        GameMain.Instance.HideUI();
        // Opening the calendar the first time creates the guide canvas and starts side guide 3.
        Run("open Calendar/CalendarPanel", "wait 0.1");
        Assert.Equal(3, Guide.byWitchBlock);
        Assert.Equal("日历可是一个很重要东西哦！", Text);
        // Three mask taps end the calendar guide. CalendarNew becomes 1 and byWitchBlock goes back
        // to 100.
        Run(Mask, Mask, Mask);
        Assert.Equal(1, PlayerPrefs.GetInt("CalendarNew"));
        Assert.Equal(100, Guide.byWitchBlock);
        Assert.False(Guide.NextMaskObj.activeSelf || Guide.BackFrameObj.activeSelf);

        ClipPlayer.Played.Clear();
        Run("tap CalendarPanel(Clone)/Return", "wait 0.4");
        // The return button's press and release clips play, then the panel's JumpIn clip. After
        // 0.4 s the panel is gone and the main canvas is back.
        Assert.Equal(new[] { "Return:Press", "Return:Normal", "CalendarPanel(Clone):JumpIn" }, ClipPlayer.Played);
        Assert.Null(GameObject.Find("CalendarPanel(Clone)"));
        Assert.NotNull(GameObject.Find("GameMainCamera/Canvas(Clone)"));

        // Seen before, or a girl chosen: no guide.
        Run("open Calendar/CalendarPanel", "wait 0.1");
        // With CalendarNew deleted, byGirlOrder 1 alone must keep the guide from starting.
        PlayerPrefs.DeleteKey("CalendarNew");
        Commons.Instance.byGirlOrder = 1;
        Run("open Calendar/CalendarPanel", "wait 0.1");
        Assert.Equal(100, Guide.byWitchBlock);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SavedStepResumesItsFrameBlinksAndTheFriendCircleIsSkippedWithoutPosts()
    {
        // A saved step resumes there; its frame blinks until cancelled.
        LogIn(6);
        // Step 6 resumes on its own tip straight after login.
        Assert.Equal("看！这里是女孩对你的感情值，到100%的话就可以发生奇妙的事情噢！", Text);
        UnityEngine.UI.Image frame = Guide.GuideTipFrameAniScript.GetComponent<UnityEngine.UI.Image>();
        // At 0.42 s the blinking frame has its Image disabled. After CancalAni, it is enabled
        // again and stays so.
        Run("wait 0.42");
        Assert.False(frame.enabled);
        Guide.GuideTipFrameAniScript.CancalAni();
        Run("wait 0.9");
        Assert.True(frame.enabled);

        // No unanswered post from the third on: the friend circle part is skipped to 46, saved as 48.
        GameServer server = LogIn(38, 0, 0, 1);
        Run(Mask, "tap Canvas(Clone)/PYBtn");
        Assert.Equal(46, Step);
        Assert.StartsWith("另外，还可以为女主的朋友圈点赞噢", Text);
        // Only one save follows, and it is 48 rather than the 46 now shown.
        Harness.RunUntil(() => Saves(server).Length == 1);
        Assert.Equal("48", Saves(server)[0]);
        Assert.Empty(EngineHost.Exceptions);
    }
}
