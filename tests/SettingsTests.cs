/*
 * Tests the settings panel opened from the main screen: its opening and closing clips, tab
 * switching, the QQ group prompt, avatar selection, the sound switches and feedback sending. The
 * helpers find parts under SettingPanel.Instance by path, tap them and run one frame so the
 * handlers finish. Selected counts a tab as chosen when its Select text is enabled and its
 * DisSelect text is not. Played counts the clips recorded for the panel. SettingBtn.indexState is
 * static and picks the opening tab, so Dispose sets it back to 0 before the harness reset.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class SettingsTests : IDisposable
{
    public void Dispose()
    {
        SettingBtn.indexState = 0;
        Harness.Reset();
    }

    /// <summary>Logs in (channel) and opens the settings from the main screen's button.</summary>
    static GameServer Open()
    {
        GameServer server = Harness.LoggedIn();
        // Played is cleared so clip counts cover only what happens from the settings tap on.
        ClipPlayer.Played.Clear();
        Tap("Canvas(Clone)/SettingBtn");
        EngineHost.Frame();
        return server;
    }

    /// <summary>
    /// One frame after each tap lets the handler's changes show before the test reads them.
    /// </summary>
    static void Tap(string path) { EngineHost.Tap(GameObject.Find(path)); EngineHost.Frame(); }
    /// <summary>A part of the settings panel, shown or not.</summary>
    static GameObject Part(string path) { return SettingPanel.Instance.transform.Find(path).gameObject; }
    static void TapPart(string path) { EngineHost.Tap(Part(path)); EngineHost.Frame(); }
    /// <summary>
    /// This uses activeInHierarchy, so a part under a hidden parent counts as hidden.
    /// </summary>
    static bool Shown(string path) { return Part(path).activeInHierarchy; }
    static Sprite Sprite(string tab) { return Part("Sets/Btns/" + tab).GetComponent<Image>().sprite; }
    static bool Selected(string tab) { return Part("Sets/Btns/" + tab + "/Select").GetComponent<Text>().enabled && !Part("Sets/Btns/" + tab + "/DisSelect").GetComponent<Text>().enabled; }
    static int Played(string clip) { return ClipPlayer.Played.Count(p => p == "SettingPanel(Clone):" + clip); }
    static string Message() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }
    static InputField Input() { return Part("Sets/Options/FeedbackOption/Input").GetComponent<InputField>(); }

    [Fact]
    public void OpeningPlaysJumpOutOnTheAccountTabOverTheMainScreen()
    {
        Open();
        Assert.Equal(1, Played("JumpOut"));
        // The main canvas is hidden while the settings panel is open.
        Assert.Null(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        Assert.Same(Part("Sets/Btns/ACBtn").GetComponent<SettingACBtn>(), SettingPanel.Instance.SettingBtnsScript._nowBtn);
        Assert.True(Selected("ACBtn"));
        Assert.True(Shown("Sets/Options/AccountOption"));
        // a channel login: the visitor's bind offer stays hidden
        Assert.False(Shown("Sets/Options/AccountOption/Bind"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void OpeningRules_IndexState3SelectsGameBindingAtEveryOpening_VisitorSeesTheBindOffer()
    {
        Harness.Boot();
        EngineHost.RunFrames(2);
        // A visitor login instead of the channel one, so the account tab offers binding.
        LoginCtr.SetAccountPassword(LoginMode.visitor, null, null);
        LoginCtr.LoginAccount();
        Harness.RunUntil(() => GameObject.Find("Canvas(Clone)/SettingBtn") != null);
        ClipPlayer.Played.Clear();
        SettingBtn.indexState = 3;
        Tap("Canvas(Clone)/SettingBtn");
        EngineHost.Frame();
        Assert.True(Selected("BDBtn") && !Selected("ACBtn"));
        Assert.True(Shown("Sets/Options/GameBindOption") && !Shown("Sets/Options/AccountOption"));
        // activeSelf is checked because AccountOption itself is hidden on this tab, so Shown would
        // report false.
        Assert.True(Part("Sets/Options/AccountOption/Bind").activeSelf);

        TapPart("Return");
        Harness.Wait(0.5f);
        // Return sets indexState back to 0 and the tab back to account.
        Assert.Equal(0, SettingBtn.indexState);
        Assert.True(Selected("ACBtn"));
        SettingBtn.indexState = 3;
        // Setting 3 again selects game binding on the second opening too, which plays JumpOut a
        // second time.
        Tap("Canvas(Clone)/SettingBtn");
        Assert.Equal(2, Played("JumpOut"));
        Assert.True(Selected("BDBtn") && !Selected("ACBtn"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SwitchingTabsMovesHighlightTextsFrameAndOptionPanel()
    {
        Open();
        // The sprites of the current tab and another tab are captured, then expected to swap on
        // the tap.
        Sprite highlight = Sprite("ACBtn"), plain = Sprite("PJBtn");
        TapPart("Sets/Btns/PJBtn");
        Assert.Same(highlight, Sprite("PJBtn"));
        Assert.Same(plain, Sprite("ACBtn"));
        Assert.True(Selected("PJBtn") && !Selected("ACBtn"));
        Assert.False(Part("Sets/Btns/ACBtn/Select").GetComponent<Text>().enabled);
        // The selection frame moves to the tapped tab's height.
        Assert.Equal(Part("Sets/Btns/PJBtn").transform.position.y, Part("Sets/Btns/SelectFrame").transform.position.y);
        Assert.True(Shown("Sets/Options/FeedbackOption") && !Shown("Sets/Options/AccountOption"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TabRules_TheCurrentTabIgnoresTaps_TheMusicTabAsksToJoinQQOnce()
    {
        Open();
        Sprite highlight = Sprite("ACBtn");
        // Tapping the tab already chosen changes neither its sprite nor its panel.
        TapPart("Sets/Btns/ACBtn");
        Assert.Same(highlight, Sprite("ACBtn"));
        Assert.True(Selected("ACBtn") && Shown("Sets/Options/AccountOption"));

        // The first visit to the music tab shows the QQ group prompt and sets AddQQS to 1. A later
        // visit, after another tab, shows none.
        TapPart("Sets/Btns/MUBtn");
        Assert.NotNull(GameObject.Find("AddQQGuild(Clone)/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("AddQQS"));
        Tap("AddQQGuild(Clone)/Close");
        Assert.Null(GameObject.Find("AddQQGuild(Clone)"));
        TapPart("Sets/Btns/PIBtn");
        TapPart("Sets/Btns/MUBtn");
        Assert.Null(GameObject.Find("AddQQGuild(Clone)"));
        Assert.True(Selected("MUBtn") && !Selected("PIBtn"));
        Assert.Same(highlight, Sprite("MUBtn"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PickingAnAvatarSendsItOnceAndSelectsItAfterTheReply()
    {
        GameServer server = Open();
        TapPart("Sets/Options/AccountOption/SelectHead");
        EngineHost.Frame();
        // The return button hides while the avatar picker is open.
        Assert.False(Shown("Return"));
        SettingHeads picker = SettingPanel.Instance.SettingHeadsScript;
        // six heads rows; the girl is on day 1, the role wears avatar 1
        Assert.Equal(new[] { false, false, true, true, true, true }, picker.List_heads.Select(h => h._lockImg.enabled));
        Assert.Equal(new[] { 1 }, picker.List_heads.Where(h => h._selectImg.enabled).Select(h => (int)h.by_order));

        // A locked row only shows its unlock day, here day 3.
        EngineHost.Tap(picker.List_heads[3].gameObject);
        Assert.Equal("与她相识第3天解锁", picker._desTxt.text);
        // Two taps on head 0 send a single change. bIsSendHead holds back the second until the
        // reply, so one 3/15 packet and one image POST result.
        EngineHost.Tap(picker.List_heads[0].gameObject);
        EngineHost.Tap(picker.List_heads[0].gameObject);
        Assert.Equal("已解锁", picker._desTxt.text);
        Harness.RunUntil(() => !SettingPanel.Instance.bIsSendHead && Harness.Count(server, "POST /user/image") == 1);
        Assert.Equal(1, Harness.Count(server, "packet 3/15"));
        Assert.Contains(server.Records, r => r.StartsWith("POST /user/image?sign=") && r.EndsWith(" image=0"));
        // The reply updates the server's role, the client's role data, the picker's selection and
        // the shown head texture.
        Assert.Equal(0, server.State.Roles.Values.Single().Head);
        Assert.Equal(0, GameMain.m_RoleData.BinaryData.Head);
        Assert.Equal(new[] { 0 }, picker.List_heads.Where(h => h._selectImg.enabled).Select(h => (int)h.by_order));
        Assert.Equal("touxiang_man_0", SettingPanel.Instance.SettingSelectHeadScript._headImg.texture.name);

        // the flag is cleared: another change goes out
        EngineHost.Tap(picker.List_heads[1].gameObject);
        Harness.RunUntil(() => GameMain.m_RoleData.BinaryData.Head == 1);
        Assert.Equal(new[] { 1 }, picker.List_heads.Where(h => h._selectImg.enabled).Select(h => (int)h.by_order));

        TapPart("Heads/Close");
        Assert.False(Shown("Heads"));
        Assert.True(Shown("Return") && Shown("Sets"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AvatarLocks_OpenOnTheRowsDay()
    {
        Open();
        TapPart("Sets/Options/AccountOption/SelectHead");
        EngineHost.Frame();
        SettingHeads picker = SettingPanel.Instance.SettingHeadsScript;
        // Day 3 unlocks rows 0 to 3. The row count stays 6, so refreshing adds no rows.
        GameMain.m_GirlInfo[0].Day = 3;
        picker.SetUnLockday();
        Assert.Equal(new[] { false, false, false, false, true, true }, picker.List_heads.Select(h => h._lockImg.enabled));
        Assert.Equal(6, picker.headParent.childCount);
    }

    [Fact]
    public void SwitchesSlideSaveAtOnceAndApplyWhenTheSlideEnds()
    {
        Harness.LoggedIn();
        // Music is saved as off and the QQ prompt is marked seen, so the music tab opens without
        // the prompt.
        PlayerPrefs.SetInt("SetMusic", 1);
        PlayerPrefs.SetInt("AddQQS", 1);
        Tap("Canvas(Clone)/SettingBtn");
        TapPart("Sets/Btns/MUBtn");
        EngineHost.Frame();
        Transform music = Part("Sets/Options/MusicOption/MusicSwitch/Knob").transform;
        Transform effect = Part("Sets/Options/MusicOption/EffectSwitch/Knob").transform;
        // saved off: the knob starts at the off end; nothing saved for effects: saved as on
        Assert.Equal(-55f, music.localPosition.x);
        Assert.Equal(100f, effect.localPosition.x);
        Assert.True(PlayerPrefs.HasKey("SetEffect"));

        AudioSource back = MainAudioSources.Instance.BackMusicSource;
        back.Stop();
        // The tap saves 0 (on) at once, but music only starts when the knob reaches 100 at the end
        // of the half-second slide.
        TapPart("Sets/Options/MusicOption/MusicSwitch");
        Assert.Equal(0, PlayerPrefs.GetInt("SetMusic"));
        Assert.False(back.isPlaying);
        Harness.Wait(0.5f);
        Assert.Equal(100f, music.localPosition.x, 1);
        Assert.True(back.isPlaying);

        // After two quick taps, SetEffect reads 1 at once. The effect source is muted only when
        // the slide ends with the knob at -55.
        TapPart("Sets/Options/MusicOption/EffectSwitch");
        TapPart("Sets/Options/MusicOption/EffectSwitch");
        Assert.Equal(1, PlayerPrefs.GetInt("SetEffect"));
        Assert.False(MainAudioSources.Instance.EffectSource.mute);
        Harness.Wait(0.5f);
        Assert.Equal(-55f, effect.localPosition.x, 1);
        Assert.True(MainAudioSources.Instance.EffectSource.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("SetEffect"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FeedbackAsksForTextSendsItAndThenWaitsOutTheInterval()
    {
        GameServer server = Open();
        TapPart("Sets/Btns/PJBtn");
        TapPart("Sets/Options/FeedbackOption/Send");
        // Empty input is refused with a message before anything is sent.
        Assert.Equal("请输入反馈内容！", Message());
        Tap("SystemMessage/Sure");

        Input().text = "按钮太小";
        TapPart("Sets/Options/FeedbackOption/Send");
        Harness.RunUntil(() => Message() == "反馈成功！");
        State.Feedback sent = server.State.Feedbacks.Single();
        // The server stores the nickname, the content and the login channel, and the input is
        // cleared after success.
        Assert.Equal(new[] { GameMain.m_RoleData.Name, "按钮太小", "ALIGAME" }, new[] { sent.Nickname, sent.Content, sent.Channel });
        Assert.Equal("", Input().text);
        Tap("SystemMessage/Sure");

        Input().text = "再说一次";
        // A send 120 s ago leaves 180 s of the 300 s interval, which the message reports.
        PlayerPrefs.SetString("sendTicklingTime", (Util.GetTimeStamp() - 120).ToString());
        TapPart("Sets/Options/FeedbackOption/Send");
        Assert.Equal("发送间隔限制，剩余时间：180秒", Message());
        Tap("SystemMessage/Sure");
        // A send 300 s ago is past the interval, so the second feedback goes out.
        PlayerPrefs.SetString("sendTicklingTime", (Util.GetTimeStamp() - 300).ToString());
        TapPart("Sets/Options/FeedbackOption/Send");
        Harness.RunUntil(() => server.State.Feedbacks.Count == 2);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ReturnResetsToTheAccountTabAndTheClipsEndShowsTheMainScreen()
    {
        Open();
        TapPart("Sets/Btns/PIBtn");
        // indexState is set to 3 just before Return, to show that Return resets it.
        SettingBtn.indexState = 3;
        TapPart("Return");
        Assert.Equal(1, Played("JumpIn"));
        Assert.Equal(0, SettingBtn.indexState);
        Assert.True(Selected("ACBtn") && !Selected("PIBtn"));
        Assert.True(Shown("Sets/Options/AccountOption") && !Shown("Sets/Options/InfoOption"));
        // The main canvas comes back only when the JumpIn clip ends, within 0.5 s.
        Assert.Null(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        Harness.Wait(0.5f);
        Assert.False(SettingPanel.Instance.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("GameMainCamera/Canvas(Clone)"));

        // the same panel comes back; ReturnMain from outside closes it as the button does
        Tap("Canvas(Clone)/SettingBtn");
        TapPart("Sets/Btns/MUBtn");
        // The ReturnMain event resets the tab at once, as the Return button does, and closes the
        // panel after the same clip.
        Singleton<EventManager>.Instance.DispatchEvent(EventID.ReturnMain);
        Assert.True(Selected("ACBtn") && !Selected("MUBtn"));
        Harness.Wait(0.5f);
        Assert.Equal(2, Played("JumpIn"));
        Assert.False(SettingPanel.Instance.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
