/*
 * A normal-type page loaded from its prefab path that shows the role's gold and gem totals. Awake
 * caches the two labels once, and each Refresh copies the current values from GameMain's role data
 * into them, so Awake must have run before Refresh.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The wardrobe page: the role's gold and gems over the wardrobe.</summary>
public class UIClothMainPage : TTUIPage
{
    Text m_GoldTxt;
    Text m_GemTxt;

    public UIClothMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIClothMainPage";
    }

    public override void Awake(GameObject go)
    {
        m_GoldTxt = go.transform.Find("Gold").GetComponent<Text>();
        m_GemTxt = go.transform.Find("Gem").GetComponent<Text>();
    }

    /// <summary>
    /// 刷新金币钻石
    /// </summary>
    public override void Refresh()
    {
        m_GoldTxt.text = GameMain.m_RoleData.Gold.ToString();
        m_GemTxt.text = GameMain.m_RoleData.Gem.ToString();
    }
}
