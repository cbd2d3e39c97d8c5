using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 账号管理按钮
/// </summary>
public class SettingAUBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, SettingInterface {
    public Image _btnImg;//按钮图片
    public Text _selectTxt;//选中文本
    public Text _disSelectTxt;//没选中文本
    public Animation _animation;// 动画组件

    public GameObject _optionObj;//按下按钮对于的选项
    // Use this for initialization
    void Start() {        
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// 按下时
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) {
        _animation.Play("Press");
    }
    /// <summary>
    /// 弹起时
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        _animation.Play("Normal");
    }

    public void Click() {
        
        // Clicking the current tab does nothing; the sprite swap would otherwise flip the
        // highlight away.
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this) {
            return;
        }

        //获取选中图片
        Sprite nowSprite = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        //设置前一个选中按钮的图片
        SettingPanel.Instance.SettingBtnsScript._nowBtn.SetSprite(_btnImg.sprite);
        //设置本按钮的图片
        _btnImg.sprite = nowSprite;

        //设置前一个选中按钮的文本
        SettingPanel.Instance.SettingBtnsScript._nowBtn.DisSelectTxt();
        //设置本按钮的文本
        SelectTxt();

        // The selection frame moves to this tab's world height.
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(transform.position.y);

        // Updated only after the previous tab has been restored through _nowBtn.
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

        //设置前一个选项
        SettingPanel.Instance.nowOptionObj.SetActive(false);
        //设置点击对应的选项
        _optionObj.SetActive(true);

        SettingPanel.Instance.nowOptionObj = _optionObj;
    }

    /// <summary>
    /// 获取本按钮图片
    /// </summary>
    public Sprite GetSprite() {
        return _btnImg.sprite;
    }
    /// <summary>
    /// 设置图片
    /// </summary>
    public void SetSprite(Sprite theSprite) {
        _btnImg.sprite = theSprite;
    }

    /// <summary>
    /// 设置选中状态
    /// </summary>
    public void SelectTxt() {
        _selectTxt.enabled = true;
        _disSelectTxt.enabled = false;
    }
    /// <summary>
    /// 设置未选中状态
    /// </summary>
    public void DisSelectTxt() {
        _selectTxt.enabled = false;
        _disSelectTxt.enabled = true;
    }
}
