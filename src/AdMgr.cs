using UnityEngine;
using Utility;

public enum AdsSeat
{
    unKnow,
}

/// <summary>
/// Shows adverts with the ad SDK on the device, which plays the advert before the call returns;
/// then the listeners of EventID.AdShow take its reward.
/// </summary>
public class AdMgr
{
    public void ShowAd(AdsSeat seat)
    {
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("showAd", seat.ToString());
        Singleton<EventManager>.Instance.DispatchEvent(EventID.AdShow, seat);
    }
}
