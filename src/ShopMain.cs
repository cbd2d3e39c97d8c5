/*
 * Drives the shop panel. Start downloads the shop json with WWW, parses it with LitJson, then
 * calls OnEnable by hand, because the engine's OnEnable ran before isInit was set. OnEnable builds
 * the left menu from the json, reusing existing child buttons and hiding extras, and clicks the
 * button whose index matches the static index so its items get built. OpenShop loads the panel
 * prefab once and re-activates it afterwards. index goes back to 0 on disable and destroy, so the
 * next open selects menu 0 unless OpenShop passes another index.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class ShopMain : MonoBehaviour
{
    public Animator ShopAni;

    //Json
    [HideInInspector]
    public AssetBundle ShopAsset;
    public LitJson.JsonData json;
    public GameObject MenuGrid;
    public GameObject TimeGrid;
    public GameObject ItemGrid;
    public GameObject MenuButtonPre;
    public GameObject TimeButtonPre;
    public GameObject ItemButtonPre;
    public static byte index = 0;
    [HideInInspector]
    public GameObject LastQueDing;

    public static GameObject mShopCanvas;

    private bool isInit=false;

    IEnumerator Start()
    {
        string shop_json = "shop.json";

        // This overrides the line above, so the path always ends in Shop/shop_china.json.
        shop_json = "shop_china.json";

        string path = string.Format("{0}Shop/{1}",ManagerScript.Instance.AssetsPath,shop_json);
        WWW www_shop = new WWW(path);

        yield return www_shop;

        // The shop json is expected to be an array of objects; menus and items are read from it by
        // position.
        json = JsonMapper.ToObject(www_shop.text);
        www_shop.Dispose();

        //转移父物体
        transform.SetParent( GameObject.Find("GameMainCamera").transform);

        isInit = true;
        // The manual call builds the menu for the first show; later activations rebuild it through
        // the engine's OnEnable.
        OnEnable();

        // Passing false keeps local position and scale as they were, now relative to popupRoot.
        transform.SetParent(TinyTeam.UI.TTUIRoot.Instance.popupRoot, false);
    }

    void OnEnable()
    {
        if (!isInit)
            return;

        #region 加载商品购买主菜单
        Transform grid_wz = MenuGrid.transform;
        int grid_count = grid_wz.childCount;

        float fRatio = 1280f/Screen.width;
        // Only the padding is scaled by screen width. For example, 5 menus on a 640-wide screen
        // give fRatio 2 and a height of 5*106 + 20 = 550.
        MenuGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(220, json.Count * 106 + 10*fRatio);

        int ShowIndex = 0;
        for (byte i = 0; i < json.Count; i++)
        {
            IDictionary obj = json[i];
            // Every key other than "items" makes a button, and its value is read as [sprite name,
            // colour]. Children are reused by entry index i, so each entry is expected to hold
            // exactly one such key.
            foreach (string key in obj.Keys)
            {
                if (key != "items")
                {
                    #region 添加按钮

                    ShowIndex++;
                    GameObject menuObj;
                    // Existing children are reused and reactivated, and new ones are instantiated
                    // only past the current child count.
                    if (i < grid_count)
                    {
                        menuObj = grid_wz.GetChild(i).gameObject;
                        menuObj.SetActive(true);
                    }
                    else
                    {
                        menuObj = GameObject.Instantiate(MenuButtonPre) as GameObject;
                    }
                    menuObj.transform.SetParent(grid_wz);
                    menuObj.transform.localScale = Vector3.one;
                    menuObj.transform.localPosition = Vector3.one;

                    ShopMenuButton menu = menuObj.GetComponent<ShopMenuButton>();
                    JsonData menu_data = (JsonData)obj[key];

                    string ui = (string)menu_data[0];
                    string color = (string)menu_data[1];

                    menu.SetMenuButton(key, ui, color);
                    menu.index = i;

                    // Clicking the matching button sets ShopMain.index and builds the item grid
                    // for that menu.
                    if (i == index)
                    {
                        menu.OnClick();
                    }
                    if(key=="服装礼物")
                    {
                        menuObj.name="ClothButton";
                    }
                    #endregion
                }
            }

        }
        //隐藏多余物体
        if(ShowIndex<grid_count)
        {
            // Children from ShowIndex onward belong to no current menu entry and are hidden rather
            // than destroyed.
            for(int i=ShowIndex;i<grid_count;i++)
            {
                grid_wz.GetChild(i).gameObject.SetActive(false);
            }
        }
        ShopAni.Play("ShowShop");
        #endregion
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseClick()
    {
        // This only starts the HideShop animation; ShowMainUI restores the main UI and deactivates
        // the panel.
        MainBtnsCtr.Instance.bIsGuildChange = false;
        ShopAni.Play("HideShop");
    }

    /// <summary>
    /// 显示主面板
    /// </summary>
    public void ShowMainUI()
    {
        if(Commons.Instance.byGuideStep==80)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
        GameMain.Instance.ShowUI ();
        // Deactivating triggers OnDisable, which resets index to 0.
        this.gameObject.SetActive (false);
    }

    void OnDestroy()
    {
        index = 0;
        mShopCanvas = null;
    }

    void OnDisable()
    {
        index = 0;
    }
    /// <summary>
    /// 显示完成
    /// </summary>
    public void ShowFinish()
    {
        if(Commons.Instance.byGuideStep==75)
        {
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }

    /// <summary>
    /// 打开商城
    /// </summary>
    /// <param name="mCallFun">回调函数</param>
    /// <param name="mindex">菜单索引</param>
	public static void OpenShop(DELE_VOID mCallFun=null,byte mindex=0)
    {
        // Unity's bool test on mShopCanvas is also false once the canvas is destroyed, and
        // OnDestroy clears it, so the prefab is loaded again.
        if(!mShopCanvas)
        {
            UIResourceLoadMgr.LoadUIPanel("Shop/Shop", (o, objs) =>
            {
                mShopCanvas=o as GameObject;

                mShopCanvas.transform.SetParent(GameMain.Instance.transform);

                if (mCallFun != null)
                    mCallFun();

                // The first-load branch sets index after the panel is created and the callback has
                // run.
                index = mindex;

            });
        }
        else
        {
            if (mCallFun != null)
                mCallFun();

            // index is set before SetActive(true), so the OnEnable it triggers selects the
            // requested menu; if the canvas is already active, no OnEnable runs and nothing is
            // rebuilt.
            index = mindex;
            mShopCanvas.SetActive(true);
        }
    }
}
