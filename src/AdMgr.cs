public enum AdsSeat
{
    unKnow,
}

/// <summary>Shows adverts.</summary>
public class AdMgr
{
    public void ShowAd(AdsSeat seat)
    {
        throw new System.NotImplementedException("Sign-in calendar: daily sign, advert sign, closing");
    }
}
