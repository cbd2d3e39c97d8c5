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

    public void CreateGuide()
    {
        throw new System.NotImplementedException("Newbie guide and calendar: GuideCanvas steps, side guides, saved progress");
    }

    /// <summary>加QQ群引导: the prompt to join the players' QQ group, closed by its own button.</summary>
    public void CreateAddQQGuild()
    {
        UIResourceLoadMgr.LoadUIPanel("Guide/AddQQGuild", null);
    }

    public void CreatePayVedioGuild()
    {
        // 付费视频引导: shown until tapped; the shop stays shut while PayGuilde is set.
        UIResourceLoadMgr.LoadUIPanel("Guide/PayVedioGuide", (o, args) =>
        {
            PayGuilde = o as GameObject;
            PayGuilde.GetComponentInChildren<UnityEngine.UI.Button>().onClick.AddListener(() => Destroy(PayGuilde));
        });
    }

    public void NoGoldTipGuild()
    {
        throw new System.NotImplementedException("Shop: open, menus, items, buying with gold, gems or cash, limited bundles, balances");
    }

    /// <summary>Frees what a closed screen no longer uses.</summary>
    public void MemoryCollect()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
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
