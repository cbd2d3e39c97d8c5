using UnityEngine;

/// <summary>
/// Receives animation events from the settings panel's enter and exit clips.
/// </summary>
public class SettingReturnEvent : MonoBehaviour 
{

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    /// <summary>
    /// 动画完成更该状态
    /// </summary>
    public void Click()
    {
        // Called when the exit clip ends. It restores the main UI, frees memory and then hides the
        // whole panel.
        GameMain.Instance.ShowUI();
        Commons.Instance.MemoryCollect();
        SettingPanel.Instance.gameObject.SetActive(false);
    }
 
    /// <summary>
    /// 动画跳出Event
    /// </summary>
    public void JumpOver()
    {
        
    }
}
