using System;
using System.Collections.Generic;
using System.Linq;
using ProtoShop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : IDisposable
{
    public void Dispose() { Harness.Reset(); }

    static GameServer OpenShop()
    {
        GameServer server = Harness.LoggedIn();
        EngineHost.Tap(GameObject.Find("Canvas(Clone)/ShopBtn"));
        Harness.RunUntil(() => GameObject.Find("Shop(Clone)/All/Menu/Grid/ClothButton/Button") != null);
        EngineHost.Frame();
        return server;
    }

    static Transform Grid(string name) { return GameObject.Find("Shop(Clone)/All").transform.Find(name + "/Grid"); }

    static List<Transform> Cells(string grid) { return Grid(grid).Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList(); }

    static void PickMenu(int index)
    {
        EngineHost.Tap(Grid("Menu").GetChild(index).Find("Button").gameObject);
        EngineHost.Frame();
    }

    static string Text(Transform t, string child) { return t.Find(child).GetComponent<Text>().text; }

    static string Message() { return SystemMessage.Instance.SystemMessageObj.activeSelf ? SystemMessage.Instance.ContentTxt.text : null; }

    static void Buy(int item) { EngineHost.Tap(Cells("ItemCommodity")[item].Find("Buy").gameObject); }

    static string Balances() { return Text(GameObject.Find("Shop(Clone)/All").transform, "Gold") + "/" + Text(GameObject.Find("Shop(Clone)/All").transform, "Gem"); }

    [Fact]
    public void ShopOpensFromTheMainScreenOnMenuZeroAndClosesBackToIt()
    {
        OpenShop();
        Assert.Null(GameObject.Find("Canvas(Clone)/ShopBtn"));
        List<Transform> menus = Cells("Menu");
        Assert.Equal(new[] { "限时特惠", "超值礼包", "金币", "宝石", "服装礼物", "会员专享" }, menus.Select(m => Text(m, "Name")));
        Assert.Equal(new[] { true, false, false, false, false, false }, menus.Select(m => m.Find("QueDing").gameObject.activeSelf));
        Assert.Equal(new Color(1f, 106 / 255f, 0, 0.49f), menus[0].GetComponent<ShopMenuButton>().OutlineColor.effectColor);
        Assert.Equal(3, Cells("TimeCommodity").Count);
        Assert.Equal("Shop(Clone):ShowShop", ClipPlayer.Played.Last());

        EngineHost.Tap(GameObject.Find("Shop(Clone)/All/BackButton"));
        Assert.Equal("Shop(Clone):HideShop", ClipPlayer.Played.Last());
        Harness.Wait(0.5f);
        Assert.Null(GameObject.Find("Shop(Clone)"));
        Assert.NotNull(GameObject.Find("Canvas(Clone)/ShopBtn"));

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
        GameMain.m_RoleData.Shop_List[1] = 0;
        PickMenu(0);
        Assert.Equal(new[] { false, true, false }, Cells("TimeCommodity").Select(c => c.Find("OverBack").gameObject.activeSelf));
        Assert.Equal("shop_time_1007", Cells("TimeCommodity")[1].Find("Admob").GetComponent<Image>().overrideSprite.name);
        Assert.False(Grid("ItemCommodity").parent.gameObject.activeSelf);

        PickMenu(4);
        Assert.False(Grid("TimeCommodity").parent.gameObject.activeSelf);
        List<Transform> items = Cells("ItemCommodity");
        Assert.Equal(new[] { "蛋挞|好感度+5|200金币", "玫瑰花|好感度+20|20宝石", "碎花连衣裙|解锁一套连衣裙|120宝石" },
            items.Select(i => Text(i, "Name") + "|" + Text(i, "Explain") + "|" + Text(i, "Price")));
        Assert.Equal("106", items[0].Find("Icon").GetComponent<Image>().overrideSprite.name);
        Assert.Equal(2 * 172 + 50 * 1280f / Screen.width, Grid("ItemCommodity").GetComponent<RectTransform>().sizeDelta.y, 3);
        Assert.NotNull(GameObject.Find("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy/guideCont"));
        PickMenu(3);
        Assert.Equal(new[] { "人民币6", "人民币30", "1500金币" }, Cells("ItemCommodity").Select(i => Text(i, "Price")));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BuyingWithGoldOrGemsShowsTheServersNewBalances()
    {
        GameServer server = OpenShop();
        server.State.Roles.Values.Single().ShopList[0] = 0;     // bought elsewhere since login
        PickMenu(4);
        Buy(0);
        Harness.RunUntil(() => Balances() == "1800/100");
        Assert.Equal(0, GameMain.m_RoleData.Shop_List[0]);
        Assert.True(Grid("TimeCommodity").GetChild(0).Find("OverBack").gameObject.activeSelf);
        PickMenu(2);
        Buy(0);
        Harness.RunUntil(() => Balances() == "2800/90");
        Assert.Contains(AndroidDevice.Calls, c => c.EndsWith("onPurchase(一袋金币, 1, 10)"));
        Assert.Equal(1, Harness.Count(server, "shop buy menu 4 item 0: 200金币"));
        Assert.Equal(1, Harness.Count(server, "shop buy menu 2 item 0: 10宝石, gold 2800 gem 90"));
        Assert.Equal(1, AndroidDevice.Calls.Count(c => c.Contains("onPurchase")));
        Assert.Empty(EngineHost.Exceptions);
    }
}
