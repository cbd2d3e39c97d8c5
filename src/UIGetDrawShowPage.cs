using TinyTeam.UI;

/// <summary>The reward page listing the items given.</summary>
public class UIGetDrawShowPage : TTUIPage
{
    public UIGetDrawShowPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
