/*
 * Keeps a Text showing the player's gold count. Start sets it and subscribes to Gold_Event, which
 * refreshes it on each change. OnDestroy unsubscribes so the shared role data stops calling a
 * destroyed component.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoLogin;

public class ShopGold : MonoBehaviour {
    private Text GoldValue;

    // Use this for initialization
	void Start () {
        GoldValue = GetComponent<Text>();
        GoldValue.text = GameMain.m_RoleData.Gold.ToString();

        GameMain.m_RoleData.Gold_Event += GoldUpdate;
    }

    void GoldUpdate()
    {
        GoldValue = GetComponent<Text>();
        GoldValue.text = GameMain.m_RoleData.Gold.ToString();
    }

    void OnDestroy()
    {
        GameMain.m_RoleData.Gold_Event -= GoldUpdate;
    }
}
