/*
 * Exercises the daily sign-in panel. Open boots a fresh server, optionally shapes the new role,
 * logs in through the channel and opens the panel by command. Tests then tap cells and buttons and
 * check the cells, the dialog, the top bar, the SignCount pref and the server's sign-in records.
 * The records show type 0 for a tapped daily sign and type 1 for an advert sign. Dispose resets
 * the harness after each test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class SignInTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    /// <summary>Logs in (the server's role first set up by prepare), then opens the sign-in panel.</summary>
    static GameServer Open(Action<State.Role> prepare = null)
    {
        GameServer server = Harness.Boot();
        // The role is shaped before login, so the channel user ali-7 logs into it when Known has
        // set the matching channel uid.
        if (prepare != null) prepare(server.State.NewRole("玩家"));
        EngineHost.RunFrames(2);
        ChannelMgr.Instance.DispatchLogin("ali-7");
        Harness.RunUntil(() => GameMain.Instance.MainLock);
        Commands.Run("open Sign/SignCanvas");
        EngineHost.Frame();
        // The panel counts as ready once the seventh cell's day text is set.
        Harness.RunUntil(() => Cell(7)._dayTxt.text == "第7天");
        return server;
    }

    /// <summary>
    /// day is 1-based, while arr_signs is indexed from 0.
    /// </summary>
    static Sign Cell(int day) { return SignCanvas.Instance.SignsScript.arr_signs[day - 1]; }
    static void Tap(string path) { EngineHost.Tap(GameObject.Find(path)); EngineHost.Frame(); }
    /// <summary>
    /// Reads as gold/gem from the top bar labels, for example "2000/100" at start.
    /// </summary>
    static string TopBar() { return GameObject.Find("TopGroup/Gold").GetComponent<Text>().text + "/" + GameObject.Find("TopGroup/Gem").GetComponent<Text>().text; }
    static string Dialog() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }

    /// <summary>A role that logged in with the "ali-7" channel user already.</summary>
    static void Known(State.Role role, byte activity, byte count)
    {
        role.Channel = "ALIGAME";
        role.ChannelUid = "ali-7";
        role.SigninActivity = activity;
        role.SigninCount = count;
    }

    [Fact]
    public void DailySignAsksSendsAndMarksTheDay()
    {
        GameServer server = Open();
        // Tapping any cell asks to sign. Confirming sends one type-0 request for day 1, whichever
        // cell was tapped.
        Tap("Signs/Day3");
        Assert.Equal("签到获得奖励", Dialog());
        Tap("SystemMessage/Sure");
        Harness.RunUntil(() => GameMain.m_RoleData.BinaryData.SigninActivity == 1);
        Assert.Equal(1, Harness.Count(server, "sign-in type 0 uid 10001: day 1"));
        // The SignCount pref stays 0 after the reply. Only the next cell tap redraws the cells
        // from role data, which marks day 1 and sets the pref to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("SignCount"));
        Tap("Signs/Day3");
        Assert.True(Cell(1)._signedImg.enabled);
        Assert.False(Cell(3)._signedImg.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("SignCount"));
        Tap("Signs/Day3");
        Assert.Equal("今天已经签到过了哟～", Dialog());
        Tap("SystemMessage/Sure");

        // Tapping the already-signed day 1 plays no clip and opens no dialog.
        int played = ClipPlayer.Played.Count;
        Tap("Signs/Day1");
        Assert.Equal(played, ClipPlayer.Played.Count);
        Assert.Null(Dialog());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AdvertSignShowsTheAdvertAndSendsOnce()
    {
        GameServer server = Open();
        Tap("SignCanvas(Clone)/FreeVidioBtn");
        // The advert call passes unKnow and logs one GuangGao event. SigninCount rises only after
        // the advert answers.
        Assert.Contains(AndroidDevice.Calls, c => c == "currentActivity.showAd(unKnow)");
        Assert.Equal(1, AndroidDevice.Calls.Count(c => c == "currentActivity.onEvent(GuangGao)"));
        Assert.Equal(0, PlayerPrefs.GetInt("SignCount"));
        Harness.RunUntil(() => GameMain.m_RoleData.BinaryData.SigninCount == 1);
        // A later AdShow sends nothing more, so only one type-1 request is recorded, and
        // SigninActivity ends at 1.
        Singleton<EventManager>.Instance.DispatchEvent(EventID.AdShow);   // another advert's end
        Harness.Wait(0.2f);
        Assert.Equal(1, Harness.Count(server, "sign-in type 1"));
        Assert.Equal(1, GameMain.m_RoleData.BinaryData.SigninActivity);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DailyAndAdvertSignsAddTheDaysRewardToTheRoleAndTheTopBar()
    {
        GameServer server = Open();
        Assert.Equal("2000/100", TopBar());
        Tap("Signs/Day1");
        Tap("SystemMessage/Sure");
        // The daily sign for day 1 adds 500 gold: 2000 becomes 2500.
        Harness.RunUntil(() => TopBar() == "2500/100");
        Tap("SignCanvas(Clone)/FreeVidioBtn");
        // The advert sign adds 5 gems.
        Harness.RunUntil(() => TopBar() == "2500/105");
        // The server role, the server's voucher count and the client role all agree afterwards.
        Assert.Equal(new[] { 2500, 105, 3 }, new[] { server.State.Roles[10001].Gold, server.State.Roles[10001].Gem, server.State.Vouchers });
        Assert.Equal(new[] { 2500, 105 }, new[] { GameMain.m_RoleData.Gold, GameMain.m_RoleData.Gem });
    }

    [Fact]
    public void CloseReleasesTheReturnStartsTheGuideOnceAndShowsTheMainScreen()
    {
        Open();
        GameMain.Instance.HideUI();
        // With bCreateGuild set, closing the panel starts the pay-video guide.
        SignCanvas.Instance.bCreateGuild = true;
        Assert.Same(SignCanvas.Instance, MainBtnsCtr.Instance.ITReturn);
        // The second tap starts no second guide, and the flag is cleared.
        Tap("SignCanvas(Clone)/ReturnBtn");
        Tap("SignCanvas(Clone)/ReturnBtn");
        Assert.Null(MainBtnsCtr.Instance.ITReturn);
        Assert.Contains("SignCanvas(Clone):JumpIn", ClipPlayer.Played);
        Assert.Single(EngineHost.Roots, r => r.name == "PayVedioGuide(Clone)");
        Assert.False(SignCanvas.Instance.bCreateGuild);
        // The panel is destroyed within about 0.4 s and the main screen returns.
        Harness.Wait(0.4f);
        Assert.Null(GameObject.Find("SignCanvas(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas(Clone)/ShopBtn"));

        // Tapping the guide's mask clears Commons.PayGuilde.
        Tap("PayVedioGuide(Clone)/Mask");
        Assert.True(Commons.Instance.PayGuilde == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CellsShowTheDaysRewardsAndTheDaysSignedBefore()
    {
        // A sign count of 3 marks days 1 to 3 as signed.
        Open(role => Known(role, 0, 3));
        Assert.Equal(new[] { true, true, true, false, false, false, false }, Enumerable.Range(1, 7).Select(d => Cell(d)._signedImg.enabled));
        Assert.Equal("第4天", Cell(4)._dayTxt.text);
        // Day 4 gives 10 gems.
        Assert.Equal("10", Cell(4)._countText.text);
        Assert.Equal("Sign/Gem", Cell(4)._iconImg.sprite.name);
        // Only days 3 and 6 are double and show the double text.
        Assert.Equal(new[] { 3, 6 }, Enumerable.Range(1, 7).Where(d => Cell(d).IsDouble && Cell(d)._doubleText.enabled));
        // Day 7 hides its count and number background, while day 6 shows both.
        Assert.False(Cell(7)._countText.enabled || Cell(7)._numberBackImg.enabled);
        Assert.True(Cell(6)._countText.enabled && Cell(6)._numberBackImg.enabled);
    }

    [Fact]
    public void SignedElsewhereShowsAtTheFirstTap_AdvertsStopAtTheLastDay_ClosingDuringAGuideChangeOnlyClearsTheFlag()
    {
        // signed today on another device: the first tap shows it, the next says so
        GameServer server = Open(role => Known(role, 1, 6));
        // Activity 1 means today is already signed. The first tap only copies the count of 6 into
        // the pref, with no dialog.
        Tap("Signs/Day7");
        Assert.Equal(6, PlayerPrefs.GetInt("SignCount"));
        Assert.Null(Dialog());
        // The advert sign is still allowed and lifts the count to 7.
        Tap("SignCanvas(Clone)/FreeVidioBtn");
        Harness.RunUntil(() => GameMain.m_RoleData.BinaryData.SigninCount == 7);
        Tap("Signs/Day7");
        Assert.True(Cell(7)._signedImg.enabled);
        Assert.Equal(4, server.State.Vouchers);   // day 7's clothes card
        Tap("SignCanvas(Clone)/FreeVidioBtn");   // all seven days signed: refused, nothing added
        Harness.RunUntil(() => Harness.Count(server, "sign-in type 1 uid 10001: refused") == 1);
        Harness.Wait(0.2f);
        Assert.Equal(7, GameMain.m_RoleData.BinaryData.SigninCount);
        // Gold and gems are back at the start values, and vouchers stay at 4.
        Assert.Equal(new[] { 2000, 100, 4 }, new[] { server.State.Roles[10001].Gold, server.State.Roles[10001].Gem, server.State.Vouchers });
        Assert.Equal("2000/100", TopBar());

        // With bIsGuildChange set, returning closes the panel and clears the flag, but it neither
        // brings back the main canvas nor starts the pay guide.
        GameMain.Instance.HideUI();
        MainBtnsCtr.Instance.bIsGuildChange = true;
        MainBtnsCtr.Instance.ITReturn.Return();
        Harness.Wait(0.4f);
        Assert.Null(GameObject.Find("SignCanvas(Clone)"));
        Assert.False(MainBtnsCtr.Instance.bIsGuildChange);
        Assert.Null(GameObject.Find("Canvas(Clone)"));
        Assert.DoesNotContain(EngineHost.Roots, r => r.name == "PayVedioGuide(Clone)");
        Assert.Empty(EngineHost.Exceptions);
    }
}
