using TinyTeam.UI;

/// <summary>The wardrobe page.</summary>
public class UIClothMainPage : TTUIPage
{
    public UIClothMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
