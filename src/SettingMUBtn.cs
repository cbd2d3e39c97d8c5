/*
 * One tab button of the settings menu. Press and release play button animations. Click makes this
 * tab the selected one: it trades sprites and text states with the tab stored in
 * SettingBtns._nowBtn and moves the selection frame to this button's height. It then records
 * itself as _nowBtn and swaps the visible option panel kept in SettingPanel.nowOptionObj. On the
 * first click it also shows the guide that Commons.CreateAddQQGuild builds, and a PlayerPrefs key
 * remembers that it was shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingMUBtn : MonoBehaviour , IPointerDownHandler,IPointerUpHandler,SettingInterface 
{
    public Image _btnImg;
    public Text _selectTxt;
    public Text _disSelectTxt;
    public Animation _animation;
    /// <summary>
    /// 音乐OptionObj;
    /// </summary>
    public GameObject _optionObj;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Down按键按下响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    /// <summary>
    /// 鼠标拾起响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    /// <summary>
    /// 点击
    /// </summary>
    public void Click()
    {
        //如果已经点击就不进行点击反映
        if (SettingPanel.Instance.SettingBtnsScript._nowBtn == this)
        {
            return;
        }
        // The key is set right after the guide is made, so the guide appears only once for as long
        // as the stored preferences last.
        if (!PlayerPrefs.HasKey("AddQQS"))
        {
            Commons.Instance. CreateAddQQGuild();
            PlayerPrefs.SetInt("AddQQS", 1);
        }

        //对Sprite图片进行交换
        Sprite tempSprite = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        SettingPanel.Instance.SettingBtnsScript._nowBtn.SetSprite(_btnImg.sprite);
        _btnImg.sprite = tempSprite;
        //让上一个字体变小
        SettingPanel.Instance.SettingBtnsScript._nowBtn.DisSelectTxt();
        //本焦点物件大写
        SelectTxt();
        //改变上面选择框的位置
        SettingPanel.Instance.SettingBtnsScript.SetSelectFramePosY(transform.position.y);
        //下一次被点击按钮为当前
        SettingPanel.Instance.SettingBtnsScript._nowBtn = this;

        //改变Option面板
        SettingPanel.Instance.nowOptionObj.SetActive(false);
        _optionObj.SetActive(true);
        // Storing this panel lets the next tab click hide it before showing its own.
        SettingPanel.Instance.nowOptionObj = _optionObj;
    }
    /// <summary>
    /// 获取btn对象的图片
    /// </summary>
    /// <returns></returns>
    public Sprite  GetSprite()
    {
        return _btnImg.sprite;
    }
    /// <summary>
    /// 设置btn对象的图片
    /// </summary>
    public void SetSprite(Sprite theSprite)
    {
        _btnImg.sprite = theSprite;
    }
    /// <summary>
    /// 选中这个物件
    /// </summary>
    public void SelectTxt()
    {
        _selectTxt.enabled = true;
        _disSelectTxt.enabled = false;
    }
    /// <summary>
    /// 取消选中这个物件
    /// </summary>
    public void DisSelectTxt()
    {
        _selectTxt.enabled = false;
        _disSelectTxt.enabled = true;
    }
}
