/*
 * Shared state for the settings tabs: it holds the currently selected tab and moves the select
 * frame to a given height. On enable it shows the first element from mGetElement only when the
 * saved login mode is visitor.
 */
using UnityEngine;

public class SettingBtns : MonoBehaviour {
    public SettingInterface _nowBtn;//本按钮接口

    /// <summary>
    /// 选中功能的框框
    /// </summary>
    public Transform SelectFrameTrans;

    public GetElement mGetElement;

    void OnEnable()
    {
        // PlayerPrefs returns 0 when "loginMode" was never saved, so the cast then gives the enum
        // value 0.
        LoginMode mm = (LoginMode)PlayerPrefs.GetInt("loginMode");
        if(mm == LoginMode.visitor)
        {
            mGetElement.getGameObject(0).SetActive(true);
        }
        else
        {
            mGetElement.getGameObject(0).SetActive(false);
        }
    }

    /// <summary>
    /// 设置选中框高度
    /// </summary>
    public void SetSelectFramePosY(float posY) {
        SelectFrameTrans.position = new Vector3(SelectFrameTrans.position.x, posY, SelectFrameTrans.position.z);
    }
}
