using UnityEngine;
using UnityEngine.UI;

/// <summary>The start's prefabs: the main screen ("Canvas" with MainBtnsCtr) and the loading page.</summary>
public static partial class Prefabs
{
    static void RegisterStart()
    {
        GameObject canvas = Asset("Canvas", "Canvas");
        canvas.AddComponent<Canvas>();
        MainBtnsCtr main = canvas.AddComponent<MainBtnsCtr>();
        main.WXBtnScript = MainButton(canvas, "WXBtn");
        main.PYBtnScript = MainButton(canvas, "PYBtn");
        main.PhoneBtnScript = MainButton(canvas, "PhoneBtn");
        main.WKBtnScript = MainButton(canvas, "WKBtn");
        main.MIBtnScript = MainButton(canvas, "MIBtn");
        main.BagBtnScript = MainButton(canvas, "BagBtn");
        // Shown by the guide when the second girl arrives.
        main.ChangeGirlBtnScript = MainButton(canvas, "ChangeGirlBtn");
        main.ChangeGirlBtnScript.gameObject.SetActive(false);
        Button shop = MainButton(canvas, "ShopBtn");
        main.ShopButton = shop.gameObject.AddComponent<ShopButton>();
        shop.onClick.AddPersistentListener(main.ShopButton, "OnClick");
        GameObject spe = Node(canvas, "SPEBtn");
        Node(spe, "Cont");
        main.SPETrans = spe.transform;
        Button setting = MainButton(canvas, "SettingBtn");
        setting.onClick.AddPersistentListener(setting.gameObject.AddComponent<SettingBtn>(), "Click");
        // The guide's targets: the girl's affection (a nested canvas at the top), the special-day
        // button, and the buttons that open the placeholder screens (PrefabsGuide).
        GuideButton(NodePath(canvas, "Canvas/TopGroup/Girls"), "Girl1", "6-7 50-51 61-62");
        NodePath(canvas, "Canvas").AddComponent<Canvas>();
        // The role's balances in the top bar.
        Label(NodePath(canvas, "Canvas/TopGroup"), "Gold").gameObject.AddComponent<ShopGold>();
        Label(NodePath(canvas, "Canvas/TopGroup"), "Gem").gameObject.AddComponent<ShopGem>();
        Node(Node(main.WXBtnScript.gameObject, "Cont"), "guideCont");
        GuideStandIn.Add(main.WXBtnScript.gameObject, "24-26", "MicroChat");
        GuideStandIn.Add(main.MIBtnScript.gameObject, "7-9", "MissionCanvas");
        GuideStandIn.Add(main.PYBtnScript.gameObject, "39-41", "FriendCircleCanvas");
        GuideStandIn.Add(main.PhoneBtnScript.gameObject, "52-54", "PhonePanel");
        GuideStandIn.Add(main.WKBtnScript.gameObject, "63-65", "WorkPanel");
        GuideStandIn.Add(main.BagBtnScript.gameObject, "83-85");
        spe.AddComponent<Button>().onClick.AddPersistentListener(spe.AddComponent<SpEventButton>(), "OnClick");

        GameObject loading = Asset("UIPrefab/UILoadingNotice", "UILoadingNotice");
        Label(loading, "Text", "加载中...");
    }

    /// <summary>A main screen button with the "guideCont" child the guide points at.</summary>
    static Button MainButton(GameObject parent, string name)
    {
        Button b = Add<Button>(parent, name);
        Node(b.gameObject, "guideCont");
        return b;
    }
}
