using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A category tab with the same swap behaviour as the other tabs. It relies on SettingBtns._nowBtn
/// always pointing at an active tab.
/// </summary>
public class SettingPIBtn : MonoBehaviour , IPointerDownHandler,IPointerUpHandler,SettingInterface 
{
    public Image _btnImg;
    public Text _selectTxt;
    public Text _disSelectTxt;
    public Animation _animation;
    /// <summary>
    /// 对应的OptionObj;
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

        //对Sprite图片进行交换
        Sprite tempSprite = SettingPanel.Instance.SettingBtnsScript._nowBtn.GetSprite();
        // Swaps the sprites instead of assigning them, so exactly one tab holds the highlight
        // sprite.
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
        // Disables the previous panel first, then shows this tab's panel and records it as the
        // current one.
        _optionObj.SetActive(true);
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
