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

    /// <summary>
    /// 金币不足引导: the shop closes and a tip (PayGuilde) points at the work button, where gold is
    /// earned. While it shows the shop stays shut; tapping the work button takes it away.
    /// </summary>
    public void NoGoldTipGuild()
    {
        if (PayGuilde != null)
            return;
        ShopMain shop = FindObjectOfType<ShopMain>();
        if (shop != null)
            shop.CloseClick();
        UnityEngine.UI.Button work = MainBtnsCtr.Instance.WKBtnScript;
        UIResourceLoadMgr.LoadUIPanel("Commons/PayGuilde", (o, args) =>
        {
            PayGuilde = o as GameObject;
            PayGuilde.transform.SetParent(work.transform.Find("guideCont"), false);
        });
        UnityEngine.Events.UnityAction close = null;
        close = () =>
        {
            work.onClick.RemoveListener(close);
            Destroy(PayGuilde);
        };
        work.onClick.AddListener(close);
    }

    /// <summary>Frees what a closed screen no longer uses.</summary>
    public void MemoryCollect()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>分享写真: the photo file of that index in the memory panel's list goes to the channel's share.</summary>
    public void FBShare(int index)
    {
        string path = MemoryXieZhens.XieZhenPath(MemoryPanel.Instance.MemoryXieZhensScript.XieZhenNames[index]);
        Debug.Log("----FBShare:" + path);
        ChannelMgr.Instance.Shell(ShareType.Photo, path, "写真", "写真集", string.Empty);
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
