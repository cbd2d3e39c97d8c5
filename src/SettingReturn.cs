/*
 * The back button of the settings panel. Click plays the panel's JumpIn animation, clicks
 * mSettingAUBtn to reset the selected tab and sets SettingBtn.indexState to 0. The ReturnMain
 * event runs the same Click; Start subscribes to it and OnDestroy removes the listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Utility;

public class SettingReturn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler 
{
    //处理跳转
    public SettingACBtn mSettingAUBtn;
    //点击动画
    public Animation _animation;
    void Start()
    {
        Singleton<EventManager>.Instance.AddEventListener(EventID.ReturnMain, ReturnMain);
    }


    private void ReturnMain(params object[] obj)
    {
        Click();
    }

    private void OnDestroy()
    {
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.ReturnMain, ReturnMain);
    }
    //点击回退
    public void Click()
    {
        SettingPanel.Instance.JumpIn();
        mSettingAUBtn.Click();
        SettingBtn.indexState = 0;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
