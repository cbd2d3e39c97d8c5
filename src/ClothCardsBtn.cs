/*
 * Opens the card-draw page when this object is clicked: it requests voucher data from the server,
 * hides the street background, shows the draw page with the response's data field, and registers a
 * hide callback that restores the background and refreshes the clothing views.
 */
using UnityEngine;
using TinyTeam.UI;
using LitJson;

/// <summary>
/// 点击抽卡
/// </summary>
public class ClothCardsBtn : MonoBehaviour,UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
	//服装抽卡
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
		
		NetLinkerManager.Http_Get_Bytes_Sign("dessert/voucher",(jd)=>{
			UIStreetMainPage.OpenBackGround(false);	   
			TTUIPage.ShowPage<UIDrawMainPage>(jd["data"]);
			// The callback is assigned after the page is shown and replaces any callback set by an
			// earlier click; byWtichPanel 1 refreshes piece counts and NPC unlocks, and any other
			// value refreshes the overall count.
			TTUIPage.GetPage<UIDrawMainPage>().mHindCall=(o) => {	    	
				UIStreetMainPage.OpenBackGround (true);
				TTUIPage.GetPage<UIClothMainPage>().Refresh();
				if (ClothPanel.Instance.byWtichPanel==1){
					ClothPanel.Instance.ClothChangeScript.GetPeaceCount();
					ClothPanel.Instance.ClothChangeScript.GetNPCUnLock();
				}
				else {
					ClothPanel.Instance.ClothUSScript.GetAllCount();
				}
			};
			
		},(err)=>{
		    
            
		},5,true);
    }
}
