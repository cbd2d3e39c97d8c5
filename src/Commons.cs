using UnityEngine;

/// <summary>Shared state and helpers of the main scene: guide progress, sound switches, reconnect canvas.</summary>
public class Commons : MonoBehaviour
{
    public static Commons Instance;
    public byte byGuideStep;
    public short shGuideCount;
    public byte byGirlOrder;
    public GuideCanvas GuideCanvasScript;
    public Camera SystemCamera;
    public GameObject PayGuilde;
    public ShopConnect ReconnectScript;
    /// <summary>Background music: 0 on, 1 off.</summary>
    public static byte MusicSwitch;
    /// <summary>Sound effects: 0 on, 1 off.</summary>
    public static byte MusEffSwitch;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 新手引导: loads the guide canvas (once while it lives) into GuideCanvasScript. Its Start runs
    /// the main guide's current step while byGuideStep is below 210; a side guide starts its own.
    /// </summary>
    public void CreateGuide()
    {
        if (GuideCanvasScript != null)
            return;
        UIResourceLoadMgr.LoadUIPanel("Guide/GuideCanvas", (o, args) =>
        {
            GuideCanvasScript = (o as GameObject).GetComponent<GuideCanvas>();
        });
    }

    public void CreateAddQQGuild()
    {
        throw new System.NotImplementedException("Settings screen: tabs, avatar picker and change, music and effect switches, feedback, return");
    }

    public void CreatePayVedioGuild()
    {
        throw new System.NotImplementedException("Sign-in calendar: daily sign, advert sign, closing");
    }

    public void NoGoldTipGuild()
    {
        throw new System.NotImplementedException("Shop: open, menus, items, buying with gold, gems or cash, limited bundles, balances");
    }

    public void MemoryCollect()
    {
        throw new System.NotImplementedException("Settings screen: tabs, avatar picker and change, music and effect switches, feedback, return");
    }

    public void FBShare(int index)
    {
        throw new System.NotImplementedException("Photos: share, share panel, movie, photo and voice downloads");
    }

    public void CreateRecCanvas()
    {
        // 重连画布: loaded once, then shown again for each reconnect.
        if (ReconnectScript == null)
        {
            UIResourceLoadMgr.LoadUIPanel("Commons/Reconnect", (o, args) =>
            {
                ReconnectScript = (o as GameObject).GetComponent<ShopConnect>();
            });
        }
        ReconnectScript.StartConnect();
    }

    public void StopRecCanvas()
    {
        if (ReconnectScript != null)
            ReconnectScript.Cancel();
    }

    public void ConnectSuccess()
    {
        if (ReconnectScript != null)
            ReconnectScript.ConnectSuccess();
    }
}
