using TinyTeam.UI;

/// <summary>The loading page shown while a request is open.</summary>
public class UILoadingNotice : TTUIPage
{
    public UILoadingNotice() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPrefab/UILoadingNotice";
    }
}
