/*
 * Forwards purchase and advert reports to the current Android activity through JNI calls; the
 * activity is fetched from UnityPlayer's currentActivity on first use and cached for every later
 * call.
 */
using UnityEngine;

/// <summary>Analytics: purchases and adverts watched are reported to the analytics SDK on the device.</summary>
public class TalkingDataCtr
{
    public static TalkingDataCtr Instance = new TalkingDataCtr();
    private AndroidJavaObject m_Activity;

    private AndroidJavaObject Activity
    {
        get
        {
            if (m_Activity == null)
                m_Activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            return m_Activity;
        }
    }

    public void OnPurchase(string item, int count, double price)
    {
        Activity.Call("onPurchase", item, count, price);
    }

    /// <summary>
    /// Reports each advert view as one event with the fixed name GuangGao and no further fields.
    /// </summary>
    public void GuangGao()
    {
        Activity.Call("onEvent", "GuangGao");
    }
}
