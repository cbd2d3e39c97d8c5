/*
 * Covers the memory panel's photo, movie and voice downloads through ServerRes, and the share
 * flow, against the harness server. OpenMemory opens the panel by command and returns its photo
 * script. Movie builds the path where a downloaded movie is stored. Run starts one of ServerRes's
 * coroutines on ManagerScript so it advances with EngineHost frames. The tests read
 * ServerRes.AlowType as the download state: 1 right after the movie button starts a check, 0 once
 * a download completes, and 2 after a failed or abandoned check.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    static MemoryXieZhens OpenMemory()
    {
        Commands.Run("open MemoryPanel");
        return MemoryPanel.Instance.MemoryXieZhensScript;
    }

    /// <summary>
    /// The lock matches the other readers of Debug.Lines.
    /// </summary>
    static bool Logged(string line) { lock (Debug.Lines) return Debug.Lines.Contains(line); }

    static string Movie(string name) { return Application.persistentDataPath + "/SyncFolder/Memory/Resource/Movie/" + name + ".mp4"; }

    static void Run(System.Collections.IEnumerator check) { ManagerScript.Instance.StartCoroutine(check); }

    [Fact]
    public void SharingOpensOnlyOverAShownPhotoAndHandsItToTheChannelShare()
    {
        GameServer server = Harness.LoggedIn();
        MemoryXieZhens xz = OpenMemory();
        xz.XieZhenNames = new[] { "xz1_1", "xz1_2", "xz9_9" };    // the server lacks xz9_9
        EngineHost.Tap(GameObject.Find("XieZhens/ShareBtn"));     // no photo shown yet
        Assert.False(xz.ShareTypeCtScript.gameObject.activeSelf);
        EngineHost.Tap(GameObject.Find("XieZhens/XZ0"));
        // Waits until the first photo has loaded into the big image.
        Harness.RunUntil(() => xz._bigImg.texture != null);
        EngineHost.Tap(GameObject.Find("XieZhens/XZ1"));
        Harness.RunUntil(() => xz.m_ChoicePath == MemoryXieZhens.XieZhenPath("xz1_2"));
        // The saved file matches the server's package byte for byte.
        Assert.Equal(GameServer.Package("chinaphoto", "xz1_2"), File.ReadAllBytes(xz.m_ChoicePath));
        EngineHost.Tap(GameObject.Find("XieZhens/XZ1"));    // on the device now: not asked again
        EngineHost.Tap(GameObject.Find("XieZhens/XZ2"));    // its download fails: xz1_2 stays shown
        // The failing xz9_9 download sets AlowType to 2. One more frame runs before the share
        // taps.
        Harness.RunUntil(() => ServerRes.Instance.AlowType == 2);
        EngineHost.Frame();
        EngineHost.Tap(GameObject.Find("XieZhens/ShareBtn"));
        EngineHost.Tap(GameObject.Find("ShareType/Panel/FBShareBtn"));
        EngineHost.Tap(GameObject.Find("ShareType/Panel/XZShareBtn"));

        // Only three downloads were asked for: xz1_1, xz1_2 and the failing xz9_9. The second XZ1
        // tap asked nothing.
        Assert.Equal(3, Harness.Count(server, "download path type 2 "));
        Assert.True(Logged("----FBShare:" + MemoryXieZhens.XieZhenPath("xz1_2")));
        // The blended share image is written as a JPG of the shown texture at the root of the
        // persistent data folder.
        string shared = Application.persistentDataPath + "/xz1_2.jpg";
        Assert.True(Logged("----ShareTextureBlender:" + shared));
        Assert.Equal(((Texture2D)xz._bigImg.texture).EncodeToJPG(), File.ReadAllBytes(shared));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SharePanelPopsUpThenCancelShrinksAndHidesIt()
    {
        Harness.LoggedIn();
        MemoryXieZhens xz = OpenMemory();
        Transform panel = xz.ShareTypeCtScript.PanelTrans;
        EngineHost.Tap(GameObject.Find("XieZhens/XZ0"));
        Harness.RunUntil(() => xz.m_ChoicePath != null);
        EngineHost.Tap(GameObject.Find("XieZhens/ShareBtn"));
        Assert.True(xz.bIsInShare && xz.ShareTypeCtScript.gameObject.activeSelf);
        float largest = 0;
        // Over 40 frames the panel scales past 1 to a peak of 1.1, then settles at exactly 1.
        for (int i = 0; i < 40; i++) { EngineHost.Frame(); largest = Math.Max(largest, panel.localScale.x); }
        Assert.Equal(1.1f, largest, 3);
        Assert.Equal(Vector3.one, panel.localScale);

        EngineHost.Tap(GameObject.Find("ShareType/Panel/CancelShare"));
        // Only the last two clips are checked, since earlier ones come from opening the panel.
        Assert.Equal(new[] { "CancelShare:Press", "CancelShare:Normal" }, ClipPlayer.Played.Skip(ClipPlayer.Played.Count - 2));
        EngineHost.RunFrames(5);
        // After 5 frames the panel is mid-shrink and still counts as in share. After 10 more it is
        // at scale 0 and hidden.
        Assert.True(xz.bIsInShare && panel.localScale.x < 1 && panel.localScale.x > 0);
        EngineHost.RunFrames(10);
        Assert.Equal(0, panel.localScale.x);
        Assert.False(xz.bIsInShare || xz.ShareTypeCtScript.gameObject.activeSelf);
    }

    [Fact]
    public void AMissingMovieIsAskedOfTheServerAndDownloadedWithThePanel()
    {
        GameServer server = Harness.LoggedIn();
        OpenMemory();
        EngineHost.Tap(GameObject.Find("MemoryPanel(Clone)/MovieBtn"));
        // AlowType is 1 right after the tap, before any reply has arrived.
        Assert.Equal(1, ServerRes.Instance.AlowType);
        Harness.RunUntil(() => GameObject.Find("GameMainCamera/DownLoad") != null);
        GameObject panel = GameObject.Find("GameMainCamera/DownLoad");
        // The download panel renders with the system camera.
        Assert.Same(Commons.Instance.SystemCamera, panel.GetComponent<Canvas>().worldCamera);
        Assert.Equal("date1_2", panel.GetComponentInChildren<DownLoad>().filename);
        // !panel is Unity's destroyed-object check. The panel removes itself once the file is
        // saved and AlowType is back at 0.
        Harness.RunUntil(() => ServerRes.Instance.AlowType == 0 && !panel);
        Assert.Equal(GameServer.Package("chinamovie", "date1_2"), File.ReadAllBytes(Movie("date1_2")));
        Assert.Equal(1, Harness.Count(server, "download path type 1 date1_2: 262144 bytes"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void VoiceCheckDownloadsOnlyListedVoices()
    {
        GameServer server = Harness.LoggedIn();
        OpenMemory();
        // voice9_9 is not listed. The check ends with AlowType 2, and the final count shows it was
        // never requested.
        MemoryPanel.Instance.OnClickVoice("voice9_9");
        Harness.RunUntil(() => ServerRes.Instance.AlowType == 2);
        EngineHost.Tap(GameObject.Find("MemoryPanel(Clone)/VoiceBtn"));
        Harness.RunUntil(() => ServerRes.Instance.AlowType == 0);
        Assert.Equal(GameServer.Package("myvoice", "voice1_1"),
            File.ReadAllBytes(Application.persistentDataPath + "/SyncFolder/Memory/Resource/Voice/voice1_1.mp3"));
        Assert.Equal(0, Harness.Count(server, "GET /download/myvoice/voice9_9"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MovieChecksWithoutTheServerAndAbandonedOnes()
    {
        GameServer server = Harness.LoggedIn();
        int called = 0;
        // The intro ships with the game: nothing is asked or downloaded.
        Run(ServerRes.Instance.CheckMovieRes("intro"));
        Run(ServerRes.Instance.CheckMovieResNoServer("intro", () => called++));
        Assert.Equal(0, ServerRes.Instance.AlowType);

        // Abandoned while downloading (as the reconnect does): the check ends without its callback,
        // and the download finishing afterwards does not undo that.
        Run(ServerRes.Instance.CheckMovieResNoServer("date1_1", () => called++));
        // Setting AlowType to 2 during the download is how the check is abandoned.
        ServerRes.Instance.AlowType = 2;
        Harness.RunUntil(() => File.Exists(Movie("date1_1")) && !GameObject.Find("GameMainCamera/DownLoad"));
        // Still 2, so the finished download did not reset it.
        Assert.Equal(2, ServerRes.Instance.AlowType);

        Run(ServerRes.Instance.CheckMovieResNoServer("date2_1", () => called++));
        // This check shows the download panel, unlike the type 3 download below.
        Assert.NotNull(GameObject.Find("GameMainCamera/DownLoad"));
        Harness.RunUntil(() => called == 1);
        Assert.True(File.Exists(Movie("date2_1")));

        // Type 3 downloads with no panel.
        ServerRes.Instance.DownLoadPath("date1_2", 3);
        Assert.Null(GameObject.Find("GameMainCamera/DownLoad"));
        Harness.RunUntil(() => File.Exists(Movie("date1_2")));
        // The type 3 download sends no 3/14 packet, and the abandoned check's callback never ran.
        Assert.Equal(0, Harness.Count(server, "packet 3/14"));
        Assert.Equal(1, called);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FailedOrStoppedDownloadsSaveNothingAndAbortTheCheck()
    {
        GameServer server = Harness.LoggedIn();
        Run(ServerRes.Instance.CheckXiezhenRes("xz9_9"));
        // Waits for both the single request and the failure, then checks that nothing was saved.
        Harness.RunUntil(() => Harness.Count(server, "GET /download/chinaphoto/xz9_9.o") == 1 && ServerRes.Instance.AlowType == 2);
        Assert.False(File.Exists(MemoryXieZhens.XieZhenPath("xz9_9")));
        EngineHost.Frame();
        Assert.Null(GameObject.Find("GameMainCamera/DownLoad"));

        // Back to the login screen: the running download stops.
        ServerRes.Instance.DownLoadPath("xz1_3", 2);
        DownLoadManager.Instance.StopAllDownLoad();
        // Dic_Progress empties once the stopped download is dropped. The extra half second would
        // let a late write show up.
        Harness.RunUntil(() => LoadAsset.Dic_Progress.Count == 0);
        Harness.Wait(0.5f);
        Assert.False(File.Exists(MemoryXieZhens.XieZhenPath("xz1_3")));
        // Stopping the download leaves AlowType at 2, as a failure does.
        Assert.Equal(2, ServerRes.Instance.AlowType);
        Assert.Empty(EngineHost.Exceptions);
    }
}
