/*
 * Covers start-up paths and shared services: the example program run as a child process scripted
 * on standard input, the scene and main screen after boot, and the sound switches. It also covers
 * the NetLinkerManager HTTP helpers with their retries and error codes, the loading page's per-key
 * waits and the system dialog's buttons. Most tests boot the in-process harness and advance
 * simulated time with Harness.Wait; the process test waits on wall-clock time instead. Dispose
 * resets the harness after each test.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using TinyTeam.UI;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    /// <summary>
    /// Captures what a console command prints by swapping Console.Out. The finally block restores
    /// the old writer even if the command throws.
    /// </summary>
    static string Output(string command)
    {
        TextWriter old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { Commands.Run(command); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>
    /// True only when a loading notice page exists and is active; the null check covers the case
    /// where none has been made yet.
    /// </summary>
    static bool LoadingShown()
    {
        UILoadingNotice page = TTUIPage.GetPage<UILoadingNotice>();
        return page != null && page.isActive();
    }

    [Fact]
    public void PipedExampleFindsTheLoginButtonAtOnceAndQuitsAfterLoginPromptly()
    {
        // If both free-port calls return the same port, TCP takes another one.
        int http = Harness.FreePort(), tcp = Harness.FreePort();
        var info = new System.Diagnostics.ProcessStartInfo("mono", "Example.exe --server")
        {
            WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        // A fresh data directory per run keeps this run's stored data apart from any other.
        info.EnvironmentVariables["GAME_DATA"] = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        info.EnvironmentVariables["GAME_HTTP_PORT"] = http.ToString();
        info.EnvironmentVariables["GAME_TCP_PORT"] = (tcp == http ? Harness.FreePort() : tcp).ToString();
        using (var example = System.Diagnostics.Process.Start(info))
        {
            // Both streams are read asynchronously before the input is written, so a full pipe
            // cannot stall the child while the test waits for it.
            var output = example.StandardOutput.ReadToEndAsync();
            var errors = example.StandardError.ReadToEndAsync();
            // Script: tap login, send the plugin a login check, wait twice, print the gold label
            // and quit. Closing stdin ends the input.
            example.StandardInput.Write("tap LoginCamera(Clone)/LoginCanvas/LoginBtn\nsend ALIGAMEPlugin CheckLoginSign sid-77\n"
                + "wait 3\nwait 3\nshow TopGroup/Gold\nquit\n");
            example.StandardInput.Close();
            // A process still running after five seconds is killed before the assert fails, so it
            // does not outlive the test.
            bool ended = example.WaitForExit(5000);
            if (!ended) example.Kill();
            Assert.True(ended, "still running 5 s after quit");
            Assert.Equal(0, example.ExitCode);
            // The login tap must find its button, and the gold label must read 2000 after login.
            Assert.DoesNotContain("no active object", output.Result);
            Assert.Contains("+ Gold \"2000\"", output.Result);
            Assert.Equal(string.Empty, errors.Result);
        }
    }

    [Fact]
    public void StartingTheGameBringsUpTheSceneAndTheMainScreenAfterTheRole()
    {
        Harness.Boot();
        PlayerPrefs.SetInt("SetMusic", 0);
        Harness.Wait(0.5f);
        Assert.Contains("+ SystemCanvas", Output("show SystemCamera"));
        Assert.Contains("SetMusic = 0", Output("prefs"));
        Assert.Same(GameMain.Instance.GetComponent<Camera>(), GameMain.Instance.m_MainCamera);
        Assert.False(SystemMessage.Instance.SystemMessageObj.activeSelf);
        string path = ManagerScript.Instance.AssetsPath + "Data/game.sql";
        Assert.StartsWith("file://", path);
        var www = new WWW(path);
        Harness.RunUntil(() => www.isDone);
        Assert.Null(www.error);

        Assert.Null(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        // Adds a LoginMain when none exists; after EnterMain none remains.
        if (UnityEngine.Object.FindObjectOfType<LoginMain>() == null)
            new GameObject("LoginCamera").AddComponent<LoginMain>();
        GameMain.Instance.EnterMain();
        Harness.Wait(0.02f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoginMain>());
        Assert.True(GameMain.Instance.MainLock);
        Assert.NotNull(MainBtnsCtr.Instance.ShopButton.transform.Find("guideCont"));
        Assert.False(MainBtnsCtr.Instance.ChangeGirlBtnScript.gameObject.activeSelf);
        // HideUI removes the main canvas, and ShowUI rebuilds it with the shop guide.
        GameMain.Instance.HideUI();
        Assert.Null(GameObject.Find("GameMainCamera/Canvas(Clone)"));
        GameMain.Instance.ShowUI();
        Assert.NotNull(GameObject.Find("GameMainCamera/Canvas(Clone)/ShopBtn/guideCont"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SoundsFollowTheSwitches()
    {
        Harness.Boot();
        // With SetMusic at 1 nothing plays during boot, yet effect and guide sounds still play by
        // name.
        PlayerPrefs.SetInt("SetMusic", 1);
        AudioSource.Played.Clear();
        Harness.Wait(0.1f);
        Assert.Empty(AudioSource.Played);
        MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
        MainAudioSources.Instance.PlayGuildSound(3);
        Assert.Equal(new[] { "Music/Buttons/buy", "Music/Guide/guide3" }, AudioSource.Played);

        // With MusEffSwitch at 1 after OpenEffectMusic, the next effect and guide sound do not
        // play. MusicSwitch 0 starts the back music and 1 stops it, giving 3 sounds in all.
        Commons.MusEffSwitch = 1;
        MainAudioSources.Instance.OpenEffectMusic();
        MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
        MainAudioSources.Instance.PlayGuildSound(4);
        Commons.MusicSwitch = 0;
        MainAudioSources.Instance.OpenBackMusic();
        Assert.Equal("Music/BackMusic", AudioSource.Played.Last());
        Assert.True(MainAudioSources.Instance.BackMusicSource.isPlaying);
        Commons.MusicSwitch = 1;
        MainAudioSources.Instance.OpenBackMusic();
        Assert.False(MainAudioSources.Instance.BackMusicSource.isPlaying);
        Assert.Equal(3, AudioSource.Played.Count);
    }

    [Fact]
    public void NetLinkerManagerHttpCallsAnswerByCode()
    {
        GameServer server = Harness.Boot();
        Harness.Wait(0.1f);
        // The uid and ticket prefs match a server role, so the signed GET succeeds. The sign is
        // the uid, a number and 32 hex digits.
        PlayerPrefs.SetInt("uid", 7);
        PlayerPrefs.SetInt("ticket", 1234);
        server.State.Roles[7] = new State.Role { Uid = 7, Ticket = 1234 };
        JsonData ok = null;
        string err = null;
        NetLinkerManager.Http_Get_Bytes_Sign("mails/props/send", jd => ok = jd, s => err = s);
        // The loading page shows while the request is pending and hides when the reply arrives.
        Assert.True(LoadingShown());
        Harness.RunUntil(() => ok != null);
        Assert.Equal(7, (int)ok["data"]["uid"]);
        Assert.False(LoadingShown());
        Assert.Matches(@"GET /mails/props/send\?sign=7_\d+_[0-9a-f]{32}$", server.Records.Last());

        // Changing the server's ticket makes the signed POST fail with code 1002. The error
        // callback gets the reply body and the success callback never runs, so ok stays set.
        server.State.Roles[7].Ticket = 99;
        var form = new WWWForm();
        form.AddField("a", "b");
        NetLinkerManager.Http_Post_Bytes_Sign("mails/props/send", form, jd => ok = null, s => err = s);
        Harness.RunUntil(() => err != null);
        Assert.NotNull(ok);
        Assert.Contains("\"code\":1002", err);
        Assert.Contains(" a=b", server.Records.Last());

        // An empty file reply shows the empty-data dialog. The error callback runs only once Sure
        // is tapped, and it receives the same text.
        string empty = Path.GetTempFileName();
        err = null;
        NetLinkerManager.Http_Get_JsonData("file://" + empty, false, jd => ok = null, s => err = s);
        Harness.RunUntil(() => SystemMessage.Instance.SystemMessageObj.activeSelf);
        Assert.Equal("服务器返回数据为空!", SystemMessage.Instance.ContentTxt.text);
        Harness.Wait(0.1f);
        Assert.Null(err);
        EngineHost.Tap(GameObject.Find("SystemCamera/SystemCanvas/SystemMessage/Sure"));
        Assert.Equal("服务器返回数据为空!", err);
        Assert.False(SystemMessage.Instance.SystemMessageObj.activeSelf);
        File.Delete(empty);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFailedRequestIsTriedAgainThenHandsItsError()
    {
        GameServer server = Harness.Boot();
        string url = "http://127.0.0.1:" + server.HttpPort + "/x";
        // With the server stopped every attempt fails. A retry count of 2 gives three GETs in all
        // and a single error callback.
        server.Stop();
        int fails = 0, oks = 0;
        string err = null;
        NetLinkerManager.Http_Get_Bytes(url, s => oks++, s => { fails++; err = s; }, 2);
        Harness.RunUntil(() => fails > 0);
        Harness.Wait(0.2f);
        Assert.Equal(3, WWW.Requests.Count(r => r == "GET " + url));
        Assert.Equal(1, fails);
        Assert.Equal(0, oks);
        Assert.False(string.IsNullOrEmpty(err));
    }

    [Fact]
    public void TheLoadingPageStaysUntilEveryKeyEndsOrTimesOut()
    {
        Harness.Boot();
        int overtime = 0;
        // Key a times out after 1 s and runs its callback once, while key b never times out. The
        // page stays until every key has ended or timed out.
        NetLinkerWaitMgr.instance.OpenWaitUI("a", 1f, () => overtime++);
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("b");
        Assert.True(LoadingShown());
        NetLinkerWaitMgr.instance.EndWaitUI("b");
        Assert.True(LoadingShown());
        Harness.Wait(0.9f);
        Assert.Equal(0, overtime);
        Harness.Wait(0.2f);
        Assert.Equal(1, overtime);
        Assert.False(LoadingShown());

        // Ending d still leaves c open, so the page stays up even after 3 s. Ending c hides it,
        // and no further timeout runs.
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("c");
        NetLinkerWaitMgr.instance.OpenWaitUI("d", 0.5f);
        NetLinkerWaitMgr.instance.EndWaitUI("d");
        Harness.Wait(3f);
        Assert.True(LoadingShown());
        NetLinkerWaitMgr.instance.EndWaitUI("c");
        Assert.False(LoadingShown());
        Assert.Equal(1, overtime);
    }

    [Fact]
    public void TheDialogShowsItsButtonsAndRunsTheirCallbacks()
    {
        Harness.Boot();
        int sure = 0, cancel = 0, close = 0;
        // The Sure label set beforehand stays. An empty cancel name gives Cancel the default text,
        // and Sure carries a guide marker.
        SystemMessage.Instance.Set_SureButtonName("签到");
        SystemMessage.Instance.SetMessage("签到", "签到获得奖励", string.Empty, () => sure++, () => cancel++, () => close++, true, true);
        Assert.Matches(@"\+ Cancel\s+\+ Text ""取消""", Output("show SystemCamera"));
        Assert.Equal("签到", SystemMessage.Instance.SureTxt.text);
        Assert.NotNull(GameObject.Find("SystemCamera/SystemCanvas/SystemMessage/Sure/guideCont"));
        // Close runs only the close callback and removes the dialog's buttons.
        EngineHost.Tap(GameObject.Find("SystemMessage/Close"));
        Assert.Equal(new[] { 0, 0, 1 }, new[] { sure, cancel, close });
        Assert.Null(GameObject.Find("SystemMessage/Sure"));

        // The shorter overload with the cancel text 放弃 shows no Close button and labels Cancel
        // with that text. Tapping Cancel runs only the cancel callback.
        SystemMessage.Instance.SetMessage("提示", "确认?", "放弃", () => sure++, () => cancel++, true);
        Assert.Null(GameObject.Find("SystemMessage/Close"));
        Assert.Equal("放弃", SystemMessage.Instance.CancelTxt.text);
        EngineHost.Tap(GameObject.Find("SystemMessage/Cancel"));
        Assert.Equal(new[] { 0, 1, 1 }, new[] { sure, cancel, close });

        // With false flags and null callbacks no Cancel button appears, its label is back to the
        // default, and Sure just hides the dialog.
        SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null, null, null, false, false);
        Assert.Null(GameObject.Find("SystemMessage/Cancel"));
        Assert.Equal("取消", SystemMessage.Instance.CancelTxt.text);
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        Assert.False(SystemMessage.Instance.SystemMessageObj.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
