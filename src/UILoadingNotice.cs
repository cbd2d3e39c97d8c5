using TinyTeam.UI;

/// <summary>The loading page shown while a request is open.</summary>
public class UILoadingNotice : TTUIPage
{
    public UILoadingNotice() : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
