/*
 * A settings tab with the shared tab behaviour plus auto-selection. When it isn't already current,
 * Click swaps sprites and text states with the previous tab, moves the select frame to this
 * button's height and switches the active option panel. When SettingBtn.indexState is 3, it clicks
 * itself on Start and again on every later enable. Pointer down and up play the press and normal
 * animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 游戏绑定按钮
/// </summary>
public class SettingBDBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, SettingInterface {
    public Image _btnImg;//按钮图片
    public Text _selectTxt;//选中文本
    public Text _disSelectTxt;//没选中文本
    public Animation _animation;// 动画组件

    public GameObject _optionObj;//按下按钮对于的选项

    /// <summary>
    /// Stays false until Start has run. OnEnable fires before Start on first activation, so the
    /// first enable leaves the click to Start and it happens only once.
    /// </summary>
    private bool isInit = false;
    // Use this for initialization
    void Start() {
        if(SettingBtn.indexState==3)
            Click();
        isInit=true;
    }

    void OnEnable() {
        if(isInit && SettingBtn.indexState == 3)
            Click();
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
        // When this tab is already current nothing changes, which makes repeated auto-clicks on
        // re-enable harmless.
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

        // Moves the select frame in world space to this button's y, keeping the frame's x and z.
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(transform.position.y);

        // Reassigned only after the previous tab has been updated through _nowBtn above.
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

        //设置前一个选项
        SettingPanel.Instance.nowOptionObj.SetActive(false);
        //设置点击对应的选项
        _optionObj.SetActive(true);

        // Remembered so that the next tab click can hide this option panel.
        SettingPanel.Instance.nowOptionObj = _optionObj;
    }
    public void Open() { }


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
