/*
 * A normal page whose background object is cached in Awake. The static OpenBackGround finds the
 * page instance through GetPage and toggles that background, and does nothing when the page or its
 * object is absent.
 */
using TinyTeam.UI;
using UnityEngine;

/// <summary>The street page behind the wardrobe.</summary>
public class UIStreetMainPage : TTUIPage
{
    GameObject m_BackGround;

    public UIStreetMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIStreetMainPage";
    }

    public override void Awake(GameObject go)
    {
        m_BackGround = go.transform.Find("BackGround").gameObject;
    }

    /// <summary>
    /// 显示/隐藏街道背景(全屏页打开时隐藏)
    /// </summary>
    public static void OpenBackGround(bool open)
    {
        UIStreetMainPage page = GetPage<UIStreetMainPage>();
        if (page != null && page.gameObject != null)
            page.m_BackGround.SetActive(open);
    }
}
