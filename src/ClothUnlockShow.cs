/*
 * Shows an owned/total clothing count in CountTxt. It fetches the overall count on Start, or a
 * per-NPC count through GetNpcCount, and writes both responses the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class ClothUnlockShow : MonoBehaviour {

    public Text CountTxt;
	// Use this for initialization
	void Start ()
    {
        GetAllCount();
      
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 获取全部数量
    /// </summary>
    public void GetAllCount()
    {
        NetLinkerManager.Http_Get_Bytes_Sign("user/clothes/quantity", AllJsonGet, Erro,6,true);
    }
    private void AllJsonGet(JsonData json)
    {
        // Reads owned and total under data; for example, 12 and 40 display as "12/40".
        CountTxt.text = json["data"]["owned"]+"/"+ json["data"]["total"];
    }


    /// <summary>
    ///  获取Npc数量
    /// </summary>
    public void GetNpcCount(int npcid)
    {
        WWWForm form = new WWWForm();
        // The NPC id is sent as a posted form field named npc_id.
        form.AddField("npc_id", npcid);

        NetLinkerManager.Http_Post_Bytes_Sign("user/npc/clothes/quantity/", form, NpcJsonGet, null,6,true);
    }
    private void NpcJsonGet(JsonData json)
    {
        CountTxt.text = json["data"]["owned"] + "/" + json["data"]["total"];
    }


    private void Erro(string erro)
    {
    }
}
