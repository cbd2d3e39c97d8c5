/*
 * Shows one shop entry (icon, name, description and price text) and, on click, buys it by one of
 * three routes chosen by strUnit: a platform payment for the "现金" unit, or a CTS_ShopBuy network
 * request for "金币" or "宝石" after checking the player's balance. ShopMenuButton sets menu_index,
 * item_index, strUnit and iPrice before it calls SetItemButton. OnClick reads ShopMain.json
 * through the two indices, so they must still match the loaded json. The icon loads
 * asynchronously, so its callback checks that Icon still exists.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ItemButton : MonoBehaviour {

    public Image Icon;
    public Text Name;
    public Text Explain;
    public Text Price;
    /// <summary>
    /// OnClick compares this against three literal values; any other value makes a click do nothing
    /// past the guide-step and membership checks.
    /// </summary>
    public string strUnit; //货币单位 || 类型
    [HideInInspector]
    public double iPrice;
    [HideInInspector]
    public byte menu_index;
    [HideInInspector]
    public byte item_index;
    public void SetItemButton(string ui,string name,string explain,string price)
    {
        Name.text = name;
        Explain.text = explain;
        Price.text = price;

        // The sprite may arrive after this button is destroyed; Unity's overloaded bool test on
        // Icon is false then, and the assignment is skipped.
        UIResourceLoadMgr.LoadAsset_Sprite(ui, (singleO) => 
        {
            if (Icon)
            {
                Icon.overrideSprite = singleO as Sprite;
            }
        });
    }

    public void OnClick()
    {
        // If no ShopMain is active, shopMain is null and the json access below throws.
        var shopMain = FindObjectOfType<ShopMain>();

        if (Commons.Instance.byGuideStep == 79)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }

        // The last menu in the json is gated: with 4 menus, menu_index 3 is refused while
        // BinaryData.Money is 0, whatever the unit.
        if (menu_index == shopMain.json.Count - 1 && GameMain.m_RoleData.BinaryData.Money == 0)
        {
            MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "非会员无法购买", string.Empty, null);

            return;
        }
        if (strUnit == "现金")
        {
            // The cash path takes payid, price and text from the json entry, not from iPrice, and
            // checks no balance.
            JsonData data = shopMain.json[menu_index]["items"][item_index];

            string payid = (string)data["payid"];
            string cash = data["price"].ToString();
            string paytext = (string)data["text"];

			ChannelMgr.Instance.Pay (payid, "123456", "test", Name.text,cash, "1", paytext, "元宝", "10", "test" , "1", "1","1","test", "1", "test");
		}
        else
        {
            if (strUnit == "金币")
            {
                // The comparison is strict, so a price equal to the current Gold is allowed.
                if (iPrice > GameMain.m_RoleData.Gold)
                {
                    MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    // NoGold runs as the confirm callback and hands off to Commons.NoGoldTipGuild.
                    SystemMessage.Instance.SetMessage("提示", "金币不足", string.Empty, NoGold);
                    return;
                }

                ProtoShop.CTS_ShopBuy shop = new ProtoShop.CTS_ShopBuy();
                shop.menu_index = menu_index;
                shop.item_index = item_index;
                // Only a request is sent; the client does not deduct Gold here.
                ManagerScript.Instance.m_ClientNetwork.Send(shop, (byte)MySendMessage.eCGC_MESSAGE.CTS_SHOP_BUY, 1, false);

                MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
            }
            else
            {
                if (strUnit == "宝石")
                {
                    if (iPrice > GameMain.m_RoleData.Gem)
                    {
                        MainAudioSources.Instance.PlayEffectSound(eButtons.bottonno);
                        SystemMessage.Instance.Set_SureButtonName("确定");
                        SystemMessage.Instance.SetMessage("提示", "宝石不足", string.Empty, null);

                        return;
                    }

                    // Only the gem route reports the purchase to analytics, and it does so before
                    // the request is sent.
                    TalkingDataCtr.Instance.OnPurchase(Name.text,1,iPrice);
                    ProtoShop.CTS_ShopBuy shop = new ProtoShop.CTS_ShopBuy();
                    shop.menu_index = menu_index;
                    shop.item_index = item_index;
                    ManagerScript.Instance.m_ClientNetwork.Send(shop, (byte)MySendMessage.eCGC_MESSAGE.CTS_SHOP_BUY, 1, false);

                    MainAudioSources.Instance.PlayEffectSound(eButtons.buy);
                }
            }
        }
      
    }

    void NoGold()
    {
        Commons.Instance.NoGoldTipGuild();
    }
}
