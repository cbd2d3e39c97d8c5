/*
 * Banner entry for limited offers in shop menus 0 and 1. ShopMenuButton sets mJsonData and the
 * indices, then calls SetTimeButton, which loads the "admob" sprite and shows OverBack when IsOver
 * reports the offer sold out. Between Start and OnDestroy the button listens for ShopBuyFinish and
 * refreshes that overlay. OnClick repeats the same sold-out check, showing a message and returning
 * when it fails, and otherwise starts a platform payment with the json name and price.
 */
using UnityEngine;
using LitJson;
using ProtoShop;
using MySendMessage;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class TimeItemButton : MonoBehaviour {

    public Image Admob;

    public GameObject OverBack;

    [HideInInspector]
    public byte item_index;

    /// <summary>
    /// The entry needs string "admob", "payid" and "name" values and a "price" value.
    /// </summary>
    public JsonData mJsonData;

    public int mPageIndex;
    public void SetTimeButton()
    {
        string AdmobId = (string)mJsonData["admob"];

        // SetTimeButton runs right after Instantiate, before Start subscribes, so the overlay
        // state is set here first.
        OverBack.SetActive(IsOver());

        UIResourceLoadMgr.LoadAsset_Sprite(AdmobId, (singleO) =>
        {
            Admob.overrideSprite = singleO as Sprite;
        });
    }

    void Start()
    {
        // The listener is added in Start and removed in OnDestroy, so the button refreshes only
        // while it exists.
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.ShopBuyFinish, OnShopBuyFinish);
    }

    void OnDestroy()
    {
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.ShopBuyFinish, OnShopBuyFinish);
    }
  
    void OnShopBuyFinish(object[] obj)
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (this.gameObject.activeSelf)
        {
            OverBack.SetActive(IsOver());
        }
    }

    /// <summary>
    /// Each of six payid literals maps to a fixed Shop_List slot, 0 through 5, and any slot value
    /// other than 1 means sold out; unlisted payids are never sold out. For example, Shop_List[1]
    /// == 0 for the second payid shows the overlay.
    /// </summary>
    bool IsOver()
    {
        bool overFlag = false;
        JsonData shopData = mJsonData;
        string payID = (string)shopData["payid"];

        switch (payID)
        {
            case "com.caldalio.belle.1006"://每日特惠礼包
                if (GameMain.m_RoleData.Shop_List[0] != 1) { overFlag = true; }
                break;
            case "com.caldalio.belle.1007"://招财进宝礼包
                if (GameMain.m_RoleData.Shop_List[1] != 1) { overFlag = true; }
                break;
            case "com.caldalio.belle.1008"://钻石礼包
                if (GameMain.m_RoleData.Shop_List[2] != 1) { overFlag = true; }
                break;
            case "com.caldalio.belle.1009"://资源万花筒
                if (GameMain.m_RoleData.Shop_List[3] != 1) { overFlag = true; }
                break;
            case "com.caldalio.belle.1011"://资源大礼包
                if (GameMain.m_RoleData.Shop_List[4] != 1) { overFlag = true; }
                break;
            case "com.caldalio.belle.1014"://资源大礼包
                if (GameMain.m_RoleData.Shop_List[5] != 1) { overFlag = true; }
                break;
            default:
                break;        
        }
        return overFlag;
    }
    #region 按钮事件
    public void OnClick()
    {
        JsonData shopData =mJsonData;
        string payID = (string)shopData["payid"];
        string shopName = (string)shopData["name"];
        string strPriceValue = shopData["price"].ToString();

        // This uses the same payid-to-slot mapping as IsOver; only the second case shows a
        // different message.
        switch (payID)
        {
            case "com.caldalio.belle.1006"://每日特惠礼包
                if (GameMain.m_RoleData.Shop_List[0] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null,null,null,false,false);
                    return;
                }
                break;
            case "com.caldalio.belle.1007"://招财进宝礼包
                if (GameMain.m_RoleData.Shop_List[1] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄周末刷新!", string.Empty, null, null,null,false,false);
                    return;
                }
                break;
            case "com.caldalio.belle.1008"://钻石礼包
                if (GameMain.m_RoleData.Shop_List[2] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null, null,null,false,false);
                    return;
                }
                break;
            case "com.caldalio.belle.1009"://资源万花筒
                if (GameMain.m_RoleData.Shop_List[3] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null, null,null,false,false);
                    return;
                }
                break;
            case "com.caldalio.belle.1011"://资源大礼包
                if (GameMain.m_RoleData.Shop_List[4] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null, null,null,false,false);
                    return;
                }
                break;
            case "com.caldalio.belle.1014"://资源大礼包
                if (GameMain.m_RoleData.Shop_List[5] != 1)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "该商品已售罄!", string.Empty, null, null,null,false,false);
                    return;
                }
                break;
            default:
                break;
        }
        // The price goes through ToString, so it is passed as the json's text form of the number.
        ChannelMgr.Instance.Pay (payID, "123456", "test", shopName,strPriceValue, "1",string.Empty, "元宝", "10", "test" , "1", "1","1","test", "1", "test");
    }
    #endregion
}
