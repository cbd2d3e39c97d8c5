/*
 * Drives the wardrobe, card-draw and activation-code screens through a logged-in harness, checking
 * both the visible UI text and how many requests of each kind reach the game server. Each test
 * opens a prefab by command, taps objects found by scene path, and advances frames or game time.
 * Most tests end by asserting that no engine exceptions were recorded. Dispose resets the harness
 * so the next test starts from a clean state. Tip flattens a ClothLockTip cell into one string, so
 * a whole cell's state can be compared in a single assertion.
 */
using System;
using System.Linq;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClothTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    /// <summary>
    /// Runs one frame after the tap so handlers that act on the following frame have run before the
    /// caller asserts.
    /// </summary>
    static void Tap(string path) { EngineHost.Tap(GameObject.Find(path)); EngineHost.Frame(); }

    static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

    static GameServer OpenWardrobe(string prefab)
    {
        GameServer server = Harness.LoggedIn();
        Commands.Run("open " + prefab);
        // Waits until the count label is filled, which marks the quantity reply as handled;
        // reading cells any earlier would see the prefab's defaults.
        Harness.RunUntil(() => ClothPanel.Instance.ClothUSScript.CountTxt.text != "");
        return server;
    }

    static ClothLockTip Cell(int id)
    {
        // Cells are named Cloth plus the suit id, e.g. Selects/Cloth103 for id 103.
        return GameObject.Find("Selects/Cloth" + id).GetComponent<ClothLockTip>();
    }

    static string Tip(ClothLockTip t)
    {
        // The parts always come in this order: equip marker, unlock text, piece text, lock marker,
        // combine text, then the numeric lock type, each followed by a space when shown. For
        // example an equipped cell with unlock text "1套" and type 4 gives "equip 1套 4". The piece
        // text is tested with enabled, not activeInHierarchy, so it counts even if its object is
        // hidden.
        return (t.EuipTxt.gameObject.activeInHierarchy ? "equip " : "") + (t.UnLockTxt.gameObject.activeInHierarchy ? t.UnLockTxt.text + " " : "")
            + (t.SuiPianTxt.enabled ? t.SuiPianTxt.text + " " : "") + (t.LcokTxt.gameObject.activeInHierarchy ? "lock " : "")
            + (t.ComCrossTxt.gameObject.activeInHierarchy ? t.ComCrossTxt.text + " " : "") + t.GetLockType;
    }

    [Fact]
    public void CardDrawShowsTheVouchersOverTheStreetAndClosingRefreshesTheWardrobe()
    {
        GameServer server = OpenWardrobe("Cloth/ClothPanel");
        Assert.Equal("3/7", Text("ClothPanel(Clone)/CountTxt"));
        // The street background is captured before the draw page opens, because the test checks
        // that it is hidden and then restored.
        GameObject background = GameObject.Find("UIStreetMainPage(Clone)/BackGround");
        Tap("ClothPanel(Clone)/CardsBtn");
        Harness.RunUntil(() => GameObject.Find("UIDrawMainPage(Clone)") != null);
        Assert.Equal("3", Text("UIDrawMainPage(Clone)/Voucher"));
        Assert.False(background.activeSelf);

        GameMain.m_RoleData.Gem = 90;   // as a draw paid in gems leaves it
        Tap("UIDrawMainPage(Clone)/CloseBtn");
        Assert.Null(GameObject.Find("UIDrawMainPage(Clone)"));
        Assert.True(background.activeSelf);
        // The gem label must show the value set just before closing, so closing the draw page
        // refreshes the wardrobe page.
        Assert.Equal("90", Text("UIClothMainPage(Clone)/Gem"));
        // Opening the wardrobe made the first quantity request and closing makes the second, while
        // the voucher endpoint is hit once, when the draw page opened.
        Harness.RunUntil(() => Harness.Count(server, "GET /user/clothes/quantity?sign=") == 2);
        Assert.Equal(1, Harness.Count(server, "GET /dessert/voucher?sign="));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UnlockCountsShowOwnedOverTotalForAllClothesAndForOneGirl()
    {
        GameServer server = OpenWardrobe("Cloth/ClothPanel");
        Assert.Equal("3/7", ClothPanel.Instance.ClothUSScript.CountTxt.text);
        // GetNpcCount(2) switches the counter to one girl's figures, fetched by a POST. The label
        // only changes from 3/7 to 1/2 after that reply.
        ClothPanel.Instance.ClothUSScript.GetNpcCount(2);
        Harness.RunUntil(() => ClothPanel.Instance.ClothUSScript.CountTxt.text == "1/2");
        Assert.Equal(1, Harness.Count(server, "POST /user/npc/clothes/quantity/?sign="));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LockTipsOfAGirlsSuitsFollowHerPiecesSetsAndWhatSheWears()
    {
        GameServer server = OpenWardrobe("Cloth/GirlClothPanel");
        Tap("ClothPanel(Clone)/CardsBtn");
        Harness.RunUntil(() => GameObject.Find("UIDrawMainPage(Clone)") != null);
        Tap("UIDrawMainPage(Clone)/CloseBtn");
        // Waiting on both cell 105's lock type and the 2/5 counter ensures the refresh after
        // closing has reached the cells and the count. The open and this refresh account for the
        // two per-girl POSTs.
        Harness.RunUntil(() => Cell(105).GetLockType == 2 && ClothPanel.Instance.ClothUSScript.CountTxt.text == "2/5");
        Assert.Equal(2, Harness.Count(server, "POST /user/npc/clothes/quantity/?sign="));
        Assert.Equal("equip 1套 4", Tip(Cell(101)));
        // The equipped cell's ClothSelect must be the very object the selects script records as
        // equipped.
        Assert.Same(Cell(101).ClothSelect, ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect);
        Assert.Equal("2套 0", Tip(Cell(102)));
        Assert.Equal("3/10 lock 1", Tip(Cell(103)));
        Assert.Equal("10/10 可合成 3", Tip(Cell(104)));
        Assert.Equal("520限定 2", Tip(Cell(105)));
        Image picture = Cell(103).transform.Find("Img").GetComponent<Image>();
        Assert.Equal(new Color(0, 1, 1), picture.color);   // not owned: grey
        Assert.Equal(new Color(1, 1, 1), Cell(102).transform.Find("Img").GetComponent<Image>().color);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LockTipRules_LimitedLabels_CanGetBeforeCombine_NoPieceLevel_EquipToggles()
    {
        OpenWardrobe("Cloth/GirlClothPanel");
        ClothLockTip t = Cell(103);
        // limited suits: the label is set, shown only where the pieces are complete
        t.SetUnLockTxt(0, 10, 5, 0, 0);
        // With 0 of 10 pieces the limited label is written to ComCrossTxt but hidden, so Tip omits
        // it and the test appends the text separately. With 10 of 10 it appears inside Tip.
        Assert.Equal("lock 2 限定", Tip(t) + " " + t.ComCrossTxt.text);
        t.SetUnLockTxt(0, 10, 6, 0, 0);
        Assert.Equal("lock 2 DLC限定", Tip(t) + " " + t.ComCrossTxt.text);
        t.SetUnLockTxt(10, 10, 7, 0, 0);
        Assert.Equal("礼包限定 2", Tip(t));
        t.SetUnLockTxt(10, 10, 1, 0, 0);      // can be had: no "可合成" though the pieces are all there
        Assert.Equal("10/10 lock 2", Tip(t));
        t.ClothSelect.byLevel = 1;            // a suit without pieces shows no piece count
        t.SetUnLockTxt(2, 10, 0, 0, 0);
        Assert.Equal("lock 1", Tip(t));
        // Point1Img stays disabled for a suit without pieces.
        Assert.False(t.Point1Img.enabled);

        // Recording suit 103 as what girl 1 wears makes the next SetUnLockTxt show the equip
        // marker.
        ClothPanel.Instance.Dic_GirlWear[1] = new GirlWear { iWeardId = 103 };
        t.SetUnLockTxt(0, 10, 0, 3, 0);
        Assert.Equal("equip 3套 4", Tip(t));
        // CancelEquip drops the lock type to 0 and hides the equip label's parent. EquipShow must
        // then restore the exact earlier tip, type 4 included.
        t.CancelEquip();
        Assert.Equal(0, t.GetLockType);
        Assert.False(t.EuipTxt.transform.parent.gameObject.activeSelf);
        t.EquipShow();
        Assert.Equal("equip 3套 4", Tip(t));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TappedSuitsFramePulsesBetweenOneAndOnePointOFiveAndStopsWhenAnotherIsTapped()
    {
        // Boots without logging in; the pulse only needs the cells in the scene.
        Harness.Boot();
        Commands.Run("open Cloth/ClothPanel");
        Transform frame = GameObject.Find("Cloth101/SelFrame").transform, next = GameObject.Find("Cloth102/SelFrame").transform;
        Harness.Wait(0.5f);
        Assert.Equal(1f, frame.localScale.x);
        Tap("Selects/Cloth101/Img");
        Harness.Wait(0.5f);
        // Half-second samples trace one cycle: about 1.025 a quarter through, 1.05 at the peak,
        // about 1.025 again, then 1 at the end, so a full pulse takes two seconds.
        Assert.InRange(frame.localScale.x, 1.02f, 1.03f);
        Harness.Wait(0.5f);
        Assert.Equal(1.05f, frame.localScale.y, 2);
        Harness.Wait(0.5f);
        Assert.InRange(frame.localScale.x, 1.02f, 1.03f);
        Harness.Wait(0.5f);
        Assert.Equal(1f, frame.localScale.x, 2);
        Harness.Wait(0.3f);
        // Tapping another cell freezes the first frame at whatever scale it had and starts the new
        // frame pulsing.
        Tap("Selects/Cloth102");
        float stopped = frame.localScale.x;
        Harness.Wait(0.5f);
        Assert.Equal(stopped, frame.localScale.x);
        Assert.InRange(next.localScale.x, 1.02f, 1.03f);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ActivationCodeShowsTheItemsOrWhyNotAndClearsTheField()
    {
        GameServer server = Harness.LoggedIn();
        Commands.Run("open Reward/ActiveCode");
        InputField input = GameObject.Find("ActiveCode(Clone)/Input").GetComponent<InputField>();
        // Sending an empty field shows the input-error tip. The later count of one POST shows this
        // send made no request.
        Tap("ActiveCode(Clone)/SendBtn");
        Assert.Equal("*输入错误，请重新输入", Text("ActiveCode(Clone)/Tips"));
        input.text = "WELCOME2017";
        // Editing the field clears the tip at once, before anything is sent.
        Assert.Equal("", Text("ActiveCode(Clone)/Tips"));
        Tap("ActiveCode(Clone)/SendBtn");
        // The field is emptied right after sending, before the reply arrives.
        Assert.Equal("", input.text);
        Harness.RunUntil(() => GameObject.Find("UIGetDrawShowPage(Clone)") != null);
        Assert.Equal(1, Harness.Count(server, "POST /steam/activity_code/use?sign="));
        // Each reward is a child of Grid named by its item id, with separate Name and Count texts.
        Assert.Equal("抽卡券 x2", Text("Grid/901/Name") + " " + Text("Grid/901/Count"));
        Assert.Equal("服装碎片 x1", Text("Grid/902/Name") + " " + Text("Grid/902/Count"));

        input.text = "NOPE";
        Tap("ActiveCode(Clone)/SendBtn");
        // A rejected code fills the tip only when the reply arrives, so the test waits for
        // non-empty text.
        Harness.RunUntil(() => Text("ActiveCode(Clone)/Tips") != "");
        Assert.Equal("*激活码无效", Text("ActiveCode(Clone)/Tips"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UsedCodesVouchersShowOnTheDrawPageAndTheirGemsInTheNextShopBalances()
    {
        GameServer server = Harness.LoggedIn();
        Commands.Run("open Reward/ActiveCode");
        // Each entry pairs a code with the item id whose grid entry shows that this code's reward
        // page has appeared.
        foreach (string code in new[] { "WELCOME2017 901", "GIFT888 904" })
        {
            Commands.Run("type ActiveCode(Clone)/Input " + code.Split(' ')[0]);
            Tap("ActiveCode(Clone)/SendBtn");
            Harness.RunUntil(() => GameObject.Find("Grid/" + code.Split(' ')[1]) != null);
        }
        Commands.Run("open Cloth/ClothPanel");
        Tap("ClothPanel(Clone)/CardsBtn");
        Harness.RunUntil(() => GameObject.Find("UIDrawMainPage(Clone)") != null);
        // The voucher count rises from the 3 seen in a fresh wardrobe session to 5 after the two
        // codes.
        Assert.Equal("5", Text("UIDrawMainPage(Clone)/Voucher"));

        Tap("Canvas(Clone)/ShopBtn");
        Harness.RunUntil(() => GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button") != null);
        Commands.Run("tap Shop(Clone)/All/Menu/Grid/MenuButton(Clone)#2/Button");
        Commands.Run("tap Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)#0/Buy");
        // Waits for the gold balance to update after the purchase, then checks the gem balance,
        // which carries the codes' gems.
        Harness.RunUntil(() => Text("Shop(Clone)/All/Gold") == "3000");
        Assert.Equal("95", Text("Shop(Clone)/All/Gem"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ActivationCodeRules_UsedOnce_NewRewardsReplaceTheOld_NoAnswerSaysInputError()
    {
        GameServer server = Harness.LoggedIn();
        Commands.Run("open Reward/ActiveCode");
        InputField input = GameObject.Find("ActiveCode(Clone)/Input").GetComponent<InputField>();
        // Closes any reward page left from the previous code, then submits and waits for either a
        // tip or a reward page. It runs one more frame so both are settled and returns the tip
        // text, which is empty on success.
        Func<string, string> send = code =>
        {
            GameObject shown = GameObject.Find("UIGetDrawShowPage(Clone)/CloseBtn");
            if (shown != null) Tap("UIGetDrawShowPage(Clone)/CloseBtn");
            input.text = code;
            Tap("ActiveCode(Clone)/SendBtn");
            Harness.RunUntil(() => Text("ActiveCode(Clone)/Tips") != "" || GameObject.Find("UIGetDrawShowPage(Clone)") != null);
            EngineHost.Frame();
            return Text("ActiveCode(Clone)/Tips");
        };
        Assert.Equal("", send("WELCOME2017"));
        // Using the same code again gives the already-used tip.
        Assert.Equal("*激活码已使用", send("WELCOME2017"));
        Assert.Equal("", send("XIAOXUE520"));
        Transform grid = GameObject.Find("UIGetDrawShowPage(Clone)/Grid").transform;
        // The grid holds only the template Item plus 903, so the previous code's 901 and 902
        // entries were replaced rather than added to.
        Assert.Equal(new[] { "Item", "903" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        Assert.Equal("520限定套装 x1", Text("Grid/903/Name") + " " + Text("Grid/903/Count"));

        // With the server stopped no reply comes, and the tip falls back to the input-error text.
        server.Stop();
        Assert.Equal("*输入错误，请重新输入", send("GIFT888"));
    }
}
