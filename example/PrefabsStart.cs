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
