/*
 * One left-hand menu button. SetMenuButton sets its label and outline colour and loads its sprite
 * asynchronously. OnClick makes it the current menu by setting ShopMain.index and moving the
 * QueDing marker. It then rebuilds the right-hand list from shopMain.json[index]["items"]: menus 0
 * and 1 fill TimeGrid with TimeItemButtons, and other menus fill ItemGrid with ItemButtons in two
 * columns, whose names come from the SQLite item table. Old entries are destroyed before new ones
 * are created.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;
using MySendMessage;
using ProtoShop;

public class ShopMenuButton : MonoBehaviour
{
    public byte index;
    public Image ButtonUI;
    public Text ButtonName;
    public Outline OutlineColor;
    public GameObject QueDing;
    Vector3 ItemVec = new Vector3(0.9f, 0.9f, 0.9f);
    public void SetMenuButton(string name, string ui, string color)
    {
        ButtonName.text = name;
        OutlineColor.effectColor = Help.ParseColor(color, 0, 0.49f);

        UIResourceLoadMgr.LoadAsset_Sprite(ui, (singleO) =>
        {
            if (ButtonUI)
            {
                ButtonUI.overrideSprite = singleO as Sprite;
            }
        });
    }

    public void OnClick()
    {
        ShopMain.index = index;

        var shopMain = FindObjectOfType<ShopMain>();

        if (Commons.Instance.byGuideStep == 76)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }

        // LastQueDing is shared on ShopMain, so turning off the previous marker leaves only this
        // menu's marker shown.
        if (shopMain.LastQueDing != null)
            shopMain.LastQueDing.SetActive(false);
        QueDing.SetActive(true);

        shopMain.LastQueDing = QueDing;

        float fRatio = 1280f/Screen.width;
        //动态生成item
        if (index == 0 || index == 1)
        {
            shopMain.TimeGrid.transform.parent.gameObject.SetActive(true);
            shopMain.ItemGrid.transform.parent.gameObject.SetActive(false);
            // Each item is 235 high, plus padding scaled by width. For example, 3 items at 1280
            // width give 705 + 50 = 755. The grid's y is reset to -400 on every click.
            shopMain.TimeGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, shopMain.json[index]["items"].Count * 235 + 50*fRatio);
            shopMain.TimeGrid.GetComponent<RectTransform>().localPosition = new Vector3(0, -400, 0);

            var transforms = shopMain.TimeGrid.GetComponentsInChildren<Transform>(false);

            // GetComponentsInChildren puts the grid's own Transform first, so the loop starts at
            // 1. Only active descendants are returned, so inactive leftovers survive. Destroy is
            // deferred to the end of the frame, so old and new entries coexist until then.
            for (int i = 1; i < transforms.Length; i++)
            {
                GameObject.DestroyObject(transforms[i].gameObject);
            }

            JsonData shopItem = shopMain.json[index]["items"];
            for (byte i = 0; i < shopItem.Count; i++)
            {
                GameObject buttonPre = GameObject.Instantiate(shopMain.TimeButtonPre) as GameObject;

                buttonPre.transform.SetParent(shopMain.TimeGrid.transform);
                buttonPre.transform.localScale = Vector3.one;
                buttonPre.transform.localPosition = Vector3.one;

                TimeItemButton itemButton = buttonPre.GetComponent<TimeItemButton>();

                itemButton.item_index = i;

                itemButton.mPageIndex = index;
                // TimeItemButton reads its entry straight from mJsonData; item_index and
                // mPageIndex are stored alongside it.
                itemButton.mJsonData = shopItem[i];

                itemButton.SetTimeButton();
            }
        }
        else //充值与福利
        {
            shopMain.TimeGrid.transform.parent.gameObject.SetActive(false);
            shopMain.ItemGrid.transform.parent.gameObject.SetActive(true);
            // Rows are (count + 1) / 2 in integer division, 172 high each. For example, 5 items
            // give 3 rows and a height of 516 + 50*fRatio.
            shopMain.ItemGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, (shopMain.json[index]["items"].Count + 1) / 2 * 172 + 50 * fRatio);

            var itemGrids = shopMain.ItemGrid.GetComponentsInChildren<Transform>(false);

            for (int i = 1; i < itemGrids.Length; i++)
            {
                GameObject.DestroyObject(itemGrids[i].gameObject);
            }

            JsonData ItemList = shopMain.json[index]["items"];
            for (byte i = 0; i < ItemList.Count; i++)
            {
                GameObject buttonPre = GameObject.Instantiate(shopMain.ItemButtonPre) as GameObject;

                buttonPre.transform.SetParent(shopMain.ItemGrid.transform);
                buttonPre.transform.localScale = ItemVec;
                buttonPre.transform.localPosition = Vector3.one;

                ItemButton itemButton = buttonPre.GetComponent<ItemButton>();


                // LitJson's explicit casts need matching stored types: id an int, text and unit
                // strings, and price a double, so a price stored as the integer 6 rather than 6.0
                // throws.
                int itemID = (int)ItemList[i]["id"];

                string strExplain = (string)ItemList[i]["text"];
                string strPriceType = (string)ItemList[i]["unit"];
                double priceValue = (double)ItemList[i]["price"];

                itemButton.menu_index = index;
                itemButton.item_index = i;
                itemButton.strUnit = strPriceType;
                itemButton.iPrice = priceValue;

                // The id must exist in the item table; Read's result is not checked before
                // GetString.
                SqliteDataReader tmp = SqLiteConnector.Instance.ExecuteQuery("select " + "name" + " from " + "item" + " where " + "id" + " = " + itemID);

                tmp.Read();

                string name = tmp.GetString(tmp.GetOrdinal("name"));
                tmp.Close();

                if (strPriceType == "现金")
                {
                    // The item id doubles as the icon's sprite name, and cash prices get a
                    // currency prefix instead of the unit suffix.
                    itemButton.SetItemButton(itemID.ToString(), name, strExplain, string.Format("人民币{0}", priceValue));
                }
                else
                {
                    itemButton.SetItemButton(itemID.ToString(), name, strExplain, string.Format("{0}{1}", priceValue, strPriceType));
                }
            }

            // Guide step 77 advances only after a non-time menu has been built.
            if (Commons.Instance.byGuideStep == 77)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }

        }
    }
}
