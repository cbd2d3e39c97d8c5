using LitJson;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The card-draw page: the role's vouchers; closing it calls mHindCall.</summary>
public class UIDrawMainPage : TTUIPage
{
    public OptionalSingleParams mHindCall;
    Text m_VoucherTxt;

    public UIDrawMainPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UIDrawMainPage";
    }

    public override void Awake(GameObject go)
    {
        m_VoucherTxt = go.transform.Find("Voucher").GetComponent<Text>();
        go.transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(Hide);
    }

    /// <summary>
    /// 显示抽卡券数量 (data: the "data" of dessert/voucher)
    /// </summary>
    public override void Refresh()
    {
        JsonData jd = (JsonData)data;
        m_VoucherTxt.text = jd["count"].ToString();
    }

    public override void Hide()
    {
        base.Hide();
        if (mHindCall != null)
            mHindCall(this);
    }
}
