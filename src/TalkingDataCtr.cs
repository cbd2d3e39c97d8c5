/// <summary>Analytics.</summary>
public class TalkingDataCtr
{
    public static TalkingDataCtr Instance = new TalkingDataCtr();

    public void OnPurchase(string item, int count, double price)
    {
        throw new System.NotImplementedException("Shop: open, menus, items, buying with gold, gems or cash, limited bundles, balances");
    }

    public void GuangGao()
    {
        throw new System.NotImplementedException("Sign-in calendar: daily sign, advert sign, closing");
    }
}
