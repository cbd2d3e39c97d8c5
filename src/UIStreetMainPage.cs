using TinyTeam.UI;

/// <summary>The street page behind the wardrobe.</summary>
public class UIStreetMainPage : TTUIPage
{
    public UIStreetMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }

    public static void OpenBackGround(bool open)
    {
        throw new System.NotImplementedException("Clothes and rewards: card draw, unlock counts, lock tips, activation codes");
    }
}
