/*
 * Keeps a Text showing the player's gem count. Start sets it and subscribes to Gem_Event, which
 * refreshes it on each change. OnDestroy unsubscribes so the shared role data stops calling a
 * destroyed component.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoLogin;

public class ShopGem : MonoBehaviour
{
    private Text GemValue;

    // Use this for initialization
    void Start()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gem.ToString();

        GameMain.m_RoleData.Gem_Event += GemUpdate;
    }

    void GemUpdate()
    {
        GemValue = GetComponent<Text>();
        GemValue.text = GameMain.m_RoleData.Gem.ToString();
    }

    void OnDestroy()
    {
        GameMain.m_RoleData.Gem_Event -= GemUpdate;
    }
}
