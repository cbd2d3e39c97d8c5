using TinyTeam.UI;

/// <summary>The card-draw page.</summary>
public class UIDrawMainPage : TTUIPage
{
    public OptionalSingleParams mHindCall;

    public UIDrawMainPage() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
