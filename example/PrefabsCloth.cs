/*
 * Builds the wardrobe prefabs in code and registers them under resource paths. The same panel
 * builder serves two paths and differs only by panel number. Each panel holds girl 1's suit cells
 * 101 to 105. The activation-code prefab binds its input, tip and button to an ActiveCodingCtr.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wardrobe's prefabs: the wardrobe panel (all clothes, and girl 1's clothes), the pages it
/// opens (street, wardrobe, card draw, rewards), and the activation-code input.
/// </summary>
public static partial class Prefabs
{
    static void RegisterCloth()
    {
        // Both roots are named "ClothPanel"; whichPanel is 0 for the general wardrobe and 1 for
        // the girl's.
        ClothPanelPrefab("Cloth/ClothPanel", 0);
        ClothPanelPrefab("Cloth/GirlClothPanel", 1);

        Add<Image>(Asset("UIPrefab/UIStreetMainPage", "UIStreetMainPage"), "BackGround");
        GameObject clothMain = Asset("UIPrefab/UIClothMainPage", "UIClothMainPage");
        Label(clothMain, "Gold");
        Label(clothMain, "Gem");
        GameObject draw = Asset("UIPrefab/UIDrawMainPage", "UIDrawMainPage");
        Label(draw, "Voucher");
        Add<Button>(draw, "CloseBtn");
        GameObject show = Asset("UIPrefab/UIGetDrawShowPage", "UIGetDrawShowPage");
        // Item is created inactive under Grid.
        GameObject item = Node(Node(show, "Grid"), "Item", false);
        Add<Image>(item, "Icon");
        Label(item, "Name");
        Label(item, "Count");
        Add<Button>(show, "CloseBtn");

        // The activation-code input: the button sends the field's code, the tip shows the outcome.
        GameObject code = Asset("Reward/ActiveCode", "ActiveCode");
        // The root gets a Canvas; the button's listener is persistent, as the inspector would set
        // it.
        code.AddComponent<Canvas>();
        InputField input = Add<InputField>(code, "Input");
        Text tips = Label(code, "Tips");
        Button send = Add<Button>(code, "SendBtn");
        ActiveCodingCtr ctr = send.gameObject.AddComponent<ActiveCodingCtr>();
        ctr.m_InputField = input;
        ctr.m_Tips = tips;
        send.onClick.AddPersistentListener(ctr, "OnClick");
    }

    /// <summary>The wardrobe: unlock count, card-draw and return buttons, girl 1's suits 101-105.</summary>
    static void ClothPanelPrefab(string path, byte whichPanel)
    {
        GameObject go = Asset(path, "ClothPanel");
        go.AddComponent<Canvas>();
        ClothPanel panel = go.AddComponent<ClothPanel>();
        // Stores the panel number in the field byWtichPanel.
        panel.byWtichPanel = whichPanel;
        panel.ClothUSScript = Add<Text>(go, "CountTxt").gameObject.AddComponent<ClothUnlockShow>();
        // ClothUnlockShow sits on the CountTxt object, and its CountTxt points to that same Text.
        panel.ClothUSScript.CountTxt = panel.ClothUSScript.GetComponent<Text>();
        Add<Image>(go, "CardsBtn").gameObject.AddComponent<ClothCardsBtn>();
        GameObject back = Node(go, "ReturnBtn");
        // The return button gets the same zero-length Press and Normal clips that PressAnim makes.
        back.AddComponent<ClothReturnBtn>()._animation = Anim(back, new AnimationClip("Press", 0), new AnimationClip("Normal", 0));
        panel.ClothChangeScript = Add<ClothChange>(go, "Change");
        // GirlRealId is 1 in both panels, so both show the same five suits.
        panel.ClothChangeScript.GirlRealId = 1;
        ClothSelects selects = Add<ClothSelects>(panel.ClothChangeScript.gameObject, "Selects");
        panel.ClothChangeScript.ClothSelectsScript = selects;
        for (int id = 101; id <= 105; id++)
            ClothCell(selects.gameObject, id);
    }

    /// <summary>A suit's cell: picture (greyed by SetGray), lock tip texts and the selection frame.</summary>
    static void ClothCell(GameObject parent, int id)
    {
        GameObject cell = Node(parent, "Cloth" + id);
        ClothSelect select = cell.AddComponent<ClothSelect>();
        select.iClothId = id;
        select.GrayScript = cell.AddComponent<SetGray>();
        // uiImages is a private instance field and is set by reflection. It holds only the cell's
        // Img, so SetGray acts on that image alone.
        typeof(SetGray).GetField("uiImages", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(select.GrayScript, new[] { Add<Image>(cell, "Img") });
        ClothLockTip tip = cell.AddComponent<ClothLockTip>();
        tip.ClothSelect = select;
        GameObject tipNode = Node(cell, "Tip");
        // Lock and Equip start with their fixed captions; ComCross, SuiPian and Count start empty.
        tip.LcokTxt = Label(tipNode, "Lock", "未解锁");
        tip.ComCrossTxt = Label(tipNode, "ComCross");
        tip.EuipTxt = Label(tipNode, "Equip", "已装备");
        tip.SuiPianTxt = Label(cell, "SuiPian");
        tip.UnLockTxt = Label(Node(cell, "UnLock"), "Count");
        tip.Point1Img = Add<Image>(cell, "Point1");
        tip.PointObj = Node(cell, "Point");
        Image frame = Add<Image>(cell, "SelFrame");
        select.SelFrameShine = frame.gameObject.AddComponent<ClothSelFrameShine>();
        // The selection frame's Image is both the shine script's host and its SelefImg.
        select.SelFrameShine.SelefImg = frame;
    }
}
