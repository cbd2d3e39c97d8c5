using UnityEngine;

/// <summary>
/// The main screen's settings button. The first click loads the settings panel; its return only
/// hides it, so later clicks show the same panel again and play its enter clip.
/// </summary>
public class SettingBtn : MonoBehaviour
{
    /// <summary>3 opens the settings on the game-binding tab.</summary>
    public static int indexState;
    /// <summary>设置面板</summary>
    private GameObject m_SettingObj;

    public void Click()
    {
        if (!GameMain.Instance.MainLock)
            return;
        if (m_SettingObj == null)
        {
            // SettingPanel.Start plays JumpOut the first time.
            UIResourceLoadMgr.LoadUIPanel("Setting/SettingPanel", (o, args) =>
            {
                m_SettingObj = o as GameObject;
                if (m_SettingObj != null)
                    m_SettingObj.transform.SetParent(GameMain.Instance.transform, false);
            });
        }
        else
        {
            m_SettingObj.SetActive(true);
            SettingPanel.Instance.JumpOut();
        }
        GameMain.Instance.HideUI();
    }
}
