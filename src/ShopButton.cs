/*
 * Opens the shop from the main screen only while MainLock is set and no PayGuilde exists; the
 * callback hides the main UI and advances the guide at step 74. ChangeShopPanel opens or re-shows
 * the shop with menu 1 selected.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour {
    public void OnClick()
    {
        if (GameMain.Instance.MainLock)
        {
            if (Commons.Instance.PayGuilde != null)
                return;

			ShopMain.OpenShop (() => {
				GameMain.Instance.HideUI();
				if(Commons.Instance.byGuideStep==74)
				{
					Commons.Instance.GuideCanvasScript.NextStep();
				}
			});
        }
    }
    public void ChangeShopPanel()
    { 
        ShopMain.OpenShop (null, 1);
	}
}
