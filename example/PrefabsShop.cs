using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's prefabs: the "Shop/Shop" panel (ShopMain with its show/hide animator, the menu,
/// timed-bundle and item grids under the paths the guide finds, the back button, the gold and gem
/// labels), the three cells ShopMain fills the grids with, and the no-gold tip Commons shows.
/// </summary>
public static partial class Prefabs
{
    static void RegisterShop()
    {
        GameObject shop = Asset("Shop/Shop", "Shop");
        shop.AddComponent<Canvas>();
        ShopMain main = shop.AddComponent<ShopMain>();
        main.ShopAni = shop.AddComponent<Animator>();
        main.ShopAni.AddState(new AnimationClip("ShowShop", 0.3f, 0.3f, "ShowFinish"));
        main.ShopAni.AddState(new AnimationClip("HideShop", 0.3f, 0.3f, "ShowMainUI"));
        GameObject all = Node(shop, "All");
        main.MenuGrid = Node(Node(all, "Menu"), "Grid");
        main.TimeGrid = Node(Node(all, "TimeCommodity"), "Grid");
        main.ItemGrid = Node(Node(all, "ItemCommodity"), "Grid");
        ClickButton(all, "BackButton", main, "CloseClick");
        Label(all, "Gold").gameObject.AddComponent<ShopGold>();
        Label(all, "Gem").gameObject.AddComponent<ShopGem>();

        // A menu tab: ShopMain renames the 服装礼物 one "ClothButton"; the guide points at its Button.
        GameObject menu = Asset("Shop/MenuButton", "MenuButton");
        ShopMenuButton tab = menu.AddComponent<ShopMenuButton>();
        tab.ButtonUI = ClickButton(menu, "Button", tab, "OnClick").gameObject.AddComponent<Image>();
        tab.ButtonName = Label(menu, "Name");
        tab.OutlineColor = tab.ButtonName.gameObject.AddComponent<Outline>();
        tab.QueDing = Node(menu, "QueDing", false);
        main.MenuButtonPre = menu;

        // A timed bundle: its banner, the sold-out overlay, and the whole cell as the buy button.
        GameObject time = Asset("Shop/TimeItem", "TimeItem");
        TimeItemButton bundle = time.AddComponent<TimeItemButton>();
        time.AddComponent<Button>().onClick.AddPersistentListener(bundle, "OnClick");
        bundle.Admob = Add<Image>(time, "Admob");
        bundle.OverBack = Node(time, "OverBack", false);
        main.TimeButtonPre = time;

        // An item: icon, name, explanation, price and the Buy button with the guide's "guideCont".
        GameObject item = Asset("Shop/Item", "Item");
        ItemButton cell = item.AddComponent<ItemButton>();
        cell.Icon = Add<Image>(item, "Icon");
        cell.Name = Label(item, "Name");
        cell.Explain = Label(item, "Explain");
        cell.Price = Label(item, "Price");
        Node(ClickButton(item, "Buy", cell, "OnClick").gameObject, "guideCont");
        main.ItemButtonPre = item;

        // Commons.NoGoldTipGuild's tip, placed on the main screen's work button.
        GameObject tip = Asset("Commons/PayGuilde", "PayGuilde");
        Add<Image>(tip, "Finger");
        Label(tip, "Text", "金币不足，去打工赚金币吧！");
    }
}
