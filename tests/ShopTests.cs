/*
 * Drives the shop panel through the harness's engine host and fake game server. Each test logs in,
 * taps UI objects found by scene path and advances frames or simulated time. It then checks the
 * visible UI, the server's request records, the calls made to the Android device stub and the
 * played clip list. The grid helpers resolve paths under Shop(Clone)/All, so they only work after
 * OpenShop has opened the panel. Dispose resets the harness after each test, so server state, role
 * data and recorded calls do not carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoShop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test and disposes it afterwards, so Harness.Reset runs after
    /// every test whether it passed or failed.
    /// </summary>
    public void Dispose() { Harness.Reset(); }

    /// <summary>
    /// Logs in with the given function, or Harness.LoggedIn when it is null, then taps the main
    /// screen's shop button. It waits until the cloth menu button exists and runs one more frame
    /// before returning. The server is returned so tests can read its records and change role
    /// state.
    /// </summary>
    static GameServer OpenShop(Func<GameServer> login = null)
    {
        GameServer server = (login ?? Harness.LoggedIn)();
        EngineHost.Tap(GameObject.Find("Canvas(Clone)/ShopBtn"));
        Harness.RunUntil(() => GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button") != null);
        EngineHost.Frame();
        return server;
    }

    /// <summary>
    /// For example, Grid("Menu") resolves Shop(Clone)/All/Menu/Grid.
    /// </summary>
    static Transform Grid(string name) { return GameObject.Find("Shop(Clone)/All").transform.Find(name + "/Grid"); }

    /// <summary>
    /// Only active children count, so the indexes match the cells shown for the current menu rather
    /// than every child of the grid.
    /// </summary>
    static List<Transform> Cells(string grid) { return Grid(grid).Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList(); }

    /// <summary>
    /// Unlike Cells, the index counts every child of the menu grid, active or not.
    /// </summary>
    static void PickMenu(int index)
    {
        EngineHost.Tap(Grid("Menu").GetChild(index).Find("Button").gameObject);
        EngineHost.Frame();
    }

    static string Text(Transform t, string child) { return t.Find(child).GetComponent<Text>().text; }

    /// <summary>
    /// Returns null while the dialog is hidden, so a test can tell "no dialog" from an empty
    /// message.
    /// </summary>
    static string Message() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }

    /// <summary>
    /// The item index is into the active item cells, so which item it hits depends on the menu
    /// picked last.
    /// </summary>
    static void Buy(int item) { EngineHost.Tap(Cells("ItemCommodity")[item].Find("Buy").gameObject); }

    /// <summary>
    /// Joins the gold and gem labels as gold/gem, for example "1800/100", which is the form the
    /// RunUntil conditions compare against.
    /// </summary>
    static string Balances() { return Text(GameObject.Find("Shop(Clone)/All").transform, "Gold") + "/" + Text(GameObject.Find("Shop(Clone)/All").transform, "Gem"); }

    [Fact]
    public void ShopOpensFromTheMainScreenOnMenuZeroAndClosesBackToIt()
    {
        OpenShop();
        // While the shop is open, the main screen's shop button is gone.
        Assert.Null(GameObject.Find("Canvas(Clone)/ShopBtn"));
        List<Transform> menus = Cells("Menu");
        Assert.Equal(new[] { "限时特惠", "超值礼包", "金币", "宝石", "服装礼物", "会员专享" }, menus.Select(m => Text(m, "Name")));
        // On first open only tab zero shows its QueDing marker.
        Assert.Equal(new[] { true, false, false, false, false, false }, menus.Select(m => m.Find("QueDing").gameObject.activeSelf));
        Assert.Equal(new Color(1f, 106 / 255f, 0, 0.49f), menus[0].GetComponent<ShopMenuButton>().OutlineColor.effectColor);
        // Menu zero lists three bundles.
        Assert.Equal(3, Cells("TimeCommodity").Count);
        Assert.Equal("Shop(Clone):ShowShop", ClipPlayer.Played.Last());

        // Back plays HideShop at once, but the panel is only destroyed after about half a second.
        EngineHost.Tap(GameObject.Find("Shop(Clone)/All/BackButton"));
        Assert.Equal("Shop(Clone):HideShop", ClipPlayer.Played.Last());
        Harness.Wait(0.5f);
        Assert.Null(GameObject.Find("Shop(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas(Clone)/ShopBtn"));

        // Reopening through ChangeShopPanel lands on menu one, not zero: its marker is on, zero's
        // is off, and it lists two bundles.
        MainBtnsCtr.Instance.ShopButton.ChangeShopPanel();
        EngineHost.Frame();
        Assert.Equal(6, Grid("Menu").childCount);   // the tabs are reused, not added again
        Assert.True(Cells("Menu")[1].Find("QueDing").gameObject.activeSelf);
        Assert.False(Cells("Menu")[0].Find("QueDing").gameObject.activeSelf);
        Assert.Equal(2, Cells("TimeCommodity").Count);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void MenusShowBundlesWithSoldOutOverlaysAndItemsNamedFromTheItemTable()
    {
        OpenShop();
        // Zeroing Shop_List entry 1 in the client role and then redrawing menu zero puts the
        // OverBack overlay on the second bundle cell only.
        GameMain.m_RoleData.Shop_List[1] = 0;
        PickMenu(0);
        Assert.Equal(new[] { false, true, false }, Cells("TimeCommodity").Select(c => c.Find("OverBack").gameObject.activeSelf));
        Assert.Equal("shop_time_1007", Cells("TimeCommodity")[1].Find("Admob").GetComponent<Image>().overrideSprite.name);
        // Bundle menus hide the item grid's parent, and item menus hide the bundle grid's parent.
        Assert.False(Grid("ItemCommodity").parent.gameObject.activeSelf);

        PickMenu(4);
        Assert.False(Grid("TimeCommodity").parent.gameObject.activeSelf);
        List<Transform> items = Cells("ItemCommodity");
        // Each item cell shows its name, its explanation and a price that joins the amount to the
        // currency name.
        Assert.Equal(new[] { "蛋挞|好感度+5|200金币", "玫瑰花|好感度+20|20宝石", "碎花连衣裙|解锁一套连衣裙|120宝石" },
            items.Select(i => Text(i, "Name") + "|" + Text(i, "Explain") + "|" + Text(i, "Price")));
        Assert.Equal("106", items[0].Find("Icon").GetComponent<Image>().overrideSprite.name);
        // The expected height is 2 * 172 plus 50 scaled by 1280 / Screen.width, compared to three
        // decimals. With a 1280-wide screen that comes to 344 + 50 = 394.
        Assert.Equal(2 * 172 + 50 * 1280f / Screen.width, Grid("ItemCommodity").GetComponent<RectTransform>().sizeDelta.y, 3);
        // GameObject.Find returns the first matching Item(Clone), which carries a guide marker
        // under its Buy button.
        Assert.NotNull(GameObject.Find("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy/guideCont"));
        PickMenu(3);
        // Menu three prices two items in the cash currency text and one in gold.
        Assert.Equal(new[] { "人民币6", "人民币30", "1500金币" }, Cells("ItemCommodity").Select(i => Text(i, "Price")));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BuyingWithGoldOrGemsShowsTheServersNewBalances()
    {
        GameServer server = OpenShop();
        server.State.Roles.Values.Single().ShopList[0] = 0;     // bought elsewhere since login
        PickMenu(4);
        // The server still sells item 0 (200 gold), so the balance goes from 2000/100 to 1800/100.
        Buy(0);
        Harness.RunUntil(() => Balances() == "1800/100");
        // After the reply, the client's Shop_List[0] matches the server's 0, and the first bundle
        // is drawn sold out.
        Assert.Equal(0, GameMain.m_RoleData.Shop_List[0]);
        Assert.True(Grid("TimeCommodity").GetChild(0).Find("OverBack").gameObject.activeSelf);
        PickMenu(2);
        // Menu two item 0 costs 10 gems for gold: gems go from 100 to 90 and gold from 1800 to
        // 2800.
        Buy(0);
        Harness.RunUntil(() => Balances() == "2800/90");
        // Only the gem-priced buy reports onPurchase to the device (name, count, gems); the gold
        // buy reports nothing, as the single onPurchase call confirms.
        Assert.Contains(AndroidDevice.Calls, c => c.EndsWith("onPurchase(一袋金币, 1, 10)"));
        Assert.Equal(1, Harness.Count(server, "shop buy menu 4 item 0: 200金币"));
        Assert.Equal(1, Harness.Count(server, "shop buy menu 2 item 0: 10宝石, gold 2800 gem 90"));
        Assert.Equal(1, AndroidDevice.Calls.Count(c => c.Contains("onPurchase")));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TooLittleBalanceOrNoMembershipSendsNothingAndNoGoldPointsAtWork()
    {
        GameServer server = OpenShop();
        PickMenu(4);
        // Item 2 costs 120 gems against the 100 held, so the client refuses locally with the
        // gem-shortage message.
        Buy(2);
        Assert.Equal("宝石不足", Message());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        PickMenu(3);
        // Menu three item 2 trades 1500 gold for 20 gems: 2000 − 1500 = 500 gold and 100 + 20 =
        // 120 gems.
        Buy(2);
        Harness.RunUntil(() => Balances() == "500/120");
        // A second try with 500 gold fails on gold. Confirming that message closes the shop and
        // puts a pay guide under WKBtn.
        Buy(2);
        Assert.Equal("金币不足", Message());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        Harness.Wait(0.5f);
        Assert.Null(GameObject.Find("Shop(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas(Clone)/WKBtn/guideCont/PayGuilde(Clone)"));
        // While that guide is up the shop button opens nothing. Tapping WKBtn clears
        // Commons.PayGuilde, after which the shop opens again.
        EngineHost.Tap(GameObject.Find("Canvas(Clone)/ShopBtn"));
        Harness.Wait(0.1f);
        Assert.Null(GameObject.Find("Shop(Clone)"));
        EngineHost.Tap(GameObject.Find("Canvas(Clone)/WKBtn"));
        EngineHost.Frame();
        Assert.True(Commons.Instance.PayGuilde == null);
        EngineHost.Tap(GameObject.Find("Canvas(Clone)/ShopBtn"));
        EngineHost.Frame();

        // Menu five is for members only. With Money at 0 the client refuses before sending, so the
        // one 4/1 packet counted is the earlier gold-for-gems buy.
        PickMenu(5);
        Buy(0);
        Assert.Equal("非会员无法购买", Message());
        EngineHost.Tap(GameObject.Find("SystemMessage/Sure"));
        Harness.Wait(0.5f);
        Assert.Equal(1, Harness.Count(server, "packet 4/1"));
        // Money has to be set on both the server role and the client's binary data. The item then
        // goes through and costs 500 gold, leaving 0/120.
        server.State.Roles.Values.Single().Money = 1;
        GameMain.m_RoleData.BinaryData.Money = 1;
        Buy(0);
        Harness.RunUntil(() => Balances() == "0/120");
        Assert.Empty(EngineHost.Exceptions);
    }

    // Cash items and bundles are paid through the channel: the server signs the order, the device
    // pays with that sign and answers unpaid (PayFail). Sold-out bundles send nothing.
    [Fact]
    public void CashAndBundlesGoToTheChannelPayUnlessSoldOut()
    {
        GameServer server = OpenShop(() => ChannelTests.AliLogin("sid-5"));     // the SDK's checked login gives the pay its account
        // Prefix of the sign request the server records: the notify URL built from the bundle's
        // server address, then callback info that starts with the player's uid.
        string sign = "POST /ali/pay/sign notifyUrl=" + CurrentBundleVersion.webGameServerIp + "ali/pay/callback&callbackInfo=" + GameMain.m_uid + "_";
        PickMenu(3);
        Buy(0);
        // The product code, name and amount follow the prefix, and each wait requires exactly one
        // such record.
        Harness.RunUntil(() => Harness.Count(server, sign + "com.caldalio.belle.1001_一袋宝石&amount=6&") == 1);
        Harness.RunUntil(() => AndroidDevice.Calls.Any(c => c.StartsWith("currentActivity.pay(6|")));
        // The device's pay call ends with the sign the server produced for that recorded request.
        Assert.EndsWith("|" + ChannelTests.SignOf(ChannelTests.Record(server, sign)) + ")", AndroidDevice.Calls.Last(c => c.StartsWith("currentActivity.pay(")));
        EngineHost.Frame();     // the device's PayFail reaches the plugin
        // Neither missing-receiver log appears, so the device's answer reached a handler.
        Assert.False(ChannelTests.Logged("has no receiver") || ChannelTests.Logged("no object named"));
        PickMenu(1);
        // Bundles are bought by tapping the cell itself rather than a Buy button.
        EngineHost.Tap(Cells("TimeCommodity")[0].gameObject);
        Harness.RunUntil(() => Harness.Count(server, sign + "com.caldalio.belle.1008_钻石礼包&amount=68&") == 1);

        // Zeroing Shop_List entries 0 to 5 makes these bundles sold out. The client answers with a
        // message and sends nothing; menu zero's bundle adds a weekend-refresh note to that
        // message.
        for (int i = 0; i < 6; i++) GameMain.m_RoleData.Shop_List[i] = 0;
        EngineHost.Tap(Cells("TimeCommodity")[0].gameObject);
        Assert.Equal("该商品已售罄!", Message());
        PickMenu(0);
        EngineHost.Tap(Cells("TimeCommodity")[1].gameObject);
        Assert.Equal("该商品已售罄周末刷新!", Message());
        EngineHost.Tap(Cells("TimeCommodity")[2].gameObject);      // not a limited bundle
        Harness.RunUntil(() => Harness.Count(server, sign + "com.caldalio.belle.1010_首充礼包&amount=1&") == 1);
        Harness.Wait(0.5f);
        // Three sign requests in all (the cash item and two bundles), and no 4/1 shop packet,
        // since channel purchases never use it.
        Assert.Equal(3, Harness.Count(server, "POST /ali/pay/sign"));
        Assert.Equal(0, Harness.Count(server, "packet 4/1"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ServerAnswersOnlyGoldAndGemItemsTheRoleCanPayAndTheReplyKeepsARefusal()
    {
        // Sends raw shop-buy packets through the client network, skipping the panel's own checks,
        // so only the server's rules decide.
        GameServer server = Harness.LoggedIn();
        int finished = 0;
        // Counts ShopBuyFinish events. The finally block removes the listener so it does not
        // outlive this test.
        Utility.EventManager.EventListener count = o => finished++;
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.ShopBuyFinish, count);
        try
        {
            // Menu/item pairs. Five are refused for the reasons asserted below, in the same order,
            // and only 4/1, a 20-gem item, succeeds.
            foreach (byte[] mi in new[] { new byte[] { 3, 0 }, new byte[] { 0, 0 }, new byte[] { 5, 0 }, new byte[] { 4, 2 }, new byte[] { 9, 0 }, new byte[] { 4, 1 } })
                ManagerScript.Instance.m_ClientNetwork.Send(new CTS_ShopBuy { menu_index = mi[0], item_index = mi[1] }, 4, 1, false);
            // The extra wait shows that refusals raise no finish event: the count stays at 1.
            Harness.RunUntil(() => finished == 1);
            Harness.Wait(0.2f);
            Assert.Equal(new[] { "not sold for gold or gems", "not sold for gold or gems", "members only", "too little 宝石", "no such item" },
                server.Records.Where(r => r.Contains(": refused, ")).Select(r => r.Substring(r.IndexOf(": refused, ") + 11)));
            Assert.Equal(1, Harness.Count(server, "shop buy menu 4 item 1: 20宝石, gold 2000 gem 80"));
            // Gold stays at 2000 and gems go from 100 − 20 to 80.
            Assert.Equal(new[] { 2000, 80, 1 }, new[] { GameMain.m_RoleData.Gold, GameMain.m_RoleData.Gem, finished });
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.ShopBuyFinish, count);
        }
    }

    [Fact]
    public void ConnectingOverlayAnimatesAndHidesOnSuccessOrSaysConnectionTimedOut()
    {
        Harness.Boot();
        EngineHost.Frame();
        // Creates the reconnect overlay, whose script changes the star sprite and the connecting
        // text as frames pass.
        Commons.Instance.CreateRecCanvas();
        ShopConnect connect = Commons.Instance.ReconnectScript;
        var stars = new List<string>();
        var texts = new List<string>();
        // Samples 100 frames and records a star or text only when it changes, so the lists hold
        // the animation sequence.
        for (int i = 0; i < 100; i++)
        {
            EngineHost.Frame();
            string star = connect.StarImg.sprite ? connect.StarImg.sprite.name : null;
            if (star != null && stars.LastOrDefault() != star) stars.Add(star);
            if (texts.LastOrDefault() != connect.ConentTxt.text) texts.Add(connect.ConentTxt.text);
        }
        // Within those frames the stars run from 1 to 6 and then wrap through 0 to 3.
        Assert.Equal(Enumerable.Range(1, 6).Concat(Enumerable.Range(0, 4)).Select(i => "Reconnect/star_" + i), stars);
        // The text grows by one character and restarts; the first recorded value is skipped.
        Assert.Equal(new[] { "正", "正在", "正在连", "正在连接", "正", "正在", "正在连", "正在连接" }, texts.Skip(1).Take(8));
        // After ConnectSuccess the overlay stays up for about two seconds: it is still shown at
        // 1.9 s and hidden by 2.1 s, after which the star stops changing.
        connect.ConnectSuccess();
        Harness.Wait(1.9f);
        Assert.True(connect.BackObj.activeSelf);
        Harness.Wait(0.2f);
        Assert.False(connect.BackObj.activeSelf);
        Sprite last = connect.StarImg.sprite;
        Harness.Wait(0.5f);
        Assert.Same(last, connect.StarImg.sprite);

        // CreateRecCanvas shows BackObj on the same script again. ConnectFailed hides it at once
        // and shows the timeout message.
        Commons.Instance.CreateRecCanvas();
        Assert.True(connect.BackObj.activeSelf);
        connect.ConnectFailed();
        Assert.False(connect.BackObj.activeSelf);
        Assert.Equal("连接超时", Message());
        Assert.Empty(EngineHost.Exceptions);
    }
}
