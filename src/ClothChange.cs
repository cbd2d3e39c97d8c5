/*
 * Fetches a girl's cloth pieces over HTTP and shows them on the wardrobe's lock tips.
 * GetPeaceCount posts GirlRealId, and PeaceJsonGet, its reply callback, stores her current wear in
 * ClothPanel.Instance and fills each lock tip whose cloth id the reply lists. Both fields must be
 * set first.
 */
using LitJson;
using UnityEngine;

/// <summary>A girl's clothes in the wardrobe.</summary>
public class ClothChange : MonoBehaviour
{
    public int GirlRealId;
    public ClothSelects ClothSelectsScript;

    /// <summary>
    /// 获取女孩每套服装的碎片和数量,刷新锁定提示
    /// </summary>
    public void GetPeaceCount()
    {
        WWWForm form = new WWWForm();
        form.AddField("npc_id", GirlRealId);
        NetLinkerManager.Http_Post_Bytes_Sign("user/npc/clothes/quantity/", form, PeaceJsonGet, null, 6, true);
    }

    private void PeaceJsonGet(JsonData json)
    {
        JsonData data = json["data"];
        GirlWear wear = new GirlWear();
        wear.iWeardId = (int)data["wear"];
        // Replaces any wear stored earlier for this girl.
        ClothPanel.Instance.Dic_GirlWear[GirlRealId] = wear;
        JsonData clothes = data["clothes"];
        // The true argument also finds tips on inactive objects.
        foreach (ClothLockTip tip in ClothSelectsScript.GetComponentsInChildren<ClothLockTip>(true))
        {
            for (int i = 0; i < clothes.Count; i++)
            {
                JsonData c = clothes[i];
                // A tip whose id is not in the reply keeps its old text.
                if ((int)c["id"] == tip.ClothSelect.iClothId)
                    tip.SetUnLockTxt((ushort)(int)c["own_piece"], (ushort)(int)c["total_piece"], (byte)(int)c["can_get"], (int)c["count"], (byte)(int)c["sp_event"]);
            }
        }
    }

    /// <summary>
    /// 获取女孩服装解锁数量
    /// </summary>
    public void GetNPCUnLock()
    {
        ClothPanel.Instance.ClothUSScript.GetNpcCount(GirlRealId);
    }
}
