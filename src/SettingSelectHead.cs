/*
 * Shows the player's current avatar, which Start loads by building a texture name from the head
 * number in the role data. Clicking it opens the avatar picker held by SettingPanel and hides the
 * return button. Press and release play button animations.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingSelectHead : MonoBehaviour,IPointerDownHandler,IPointerUpHandler 
{
    public Animation _animation;
    public RawImage _headImg;
    // Use this for initialization
    void Start()
    {
        SetHead();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    /// <summary>
    /// 点击出现选择头像界面
    /// </summary>
    public void Click()
    {
        SettingPanel.Instance.SettingHeadsScript.gameObject.SetActive(true);
        SettingPanel.Instance.ReturnBtnObj.SetActive(false);
    }
    public void SetHead()
    {
        string imgName = string.Format("touxiang_man_{0}",GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(imgName, null, _headImg);
    }
}
