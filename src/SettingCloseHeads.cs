using UnityEngine;
using UnityEngine.EventSystems;

public class SettingCloseHeads : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler {
    public Animation _animation;//动画组件

    public GameObject HeadsObj;//关闭头像面板

    void Start() {         
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// 用于客户点击按钮使用
    /// </summary>
    public void Click() {
    }

    /// <summary>
    /// 客户按下
    /// </summary>
    public void OnPointerDown(PointerEventData dataData) {
        // Press and Normal must be clips on this Animation.
        _animation.Play("Press");
    }
    /// <summary>
    /// 客户弹起
    /// </summary>
    public void OnPointerUp(PointerEventData dataData) {
        _animation.Play("Normal");
    }

    /// <summary>
    /// 玩家点击
    /// </summary>
    public void OnPointerClick(PointerEventData dataData) {
        //显示退出按钮
        SettingPanel.Instance.ReturnBtnObj.SetActive(true);
        //显示设置面板
        SettingPanel.Instance.SetsObj.SetActive(true);
        //隐藏本面板
        HeadsObj.SetActive(false);
    }
}
