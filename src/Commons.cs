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

    public void CreateAddQQGuild()
    {
        throw new System.NotImplementedException("Settings screen: tabs, avatar picker and change, music and effect switches, feedback, return");
    }

    public void CreatePayVedioGuild()
    {
        throw new System.NotImplementedException("Sign-in calendar: daily sign, advert sign, closing");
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
