using UnityEngine;

/// <summary>
/// Root of the settings screen. Other scripts reach its parts through the static Instance.
/// </summary>
public class SettingPanel : MonoBehaviour
{
    /// <summary>
    /// 进入退出动画
    /// </summary>
    public Animation _animtaion;
    /// <summary>
    /// 存储当前打开的设定面板
    /// </summary>
    public GameObject nowOptionObj;
    /// <summary>
    /// 设置界面Goss
    /// </summary>
    public GameObject SetsObj;
    /// <summary>
    /// 选择头像脚本
    /// </summary>
    public SettingHeads SettingHeadsScript;
    /// <summary>
    /// 设置按钮脚本
    /// </summary>
    public SettingBtns SettingBtnsScript;
    /// <summary>
    /// 选择头像脚本
    /// </summary>
    public SettingSelectHead SettingSelectHeadScript;
    /// <summary>
    /// 联系开发者界面
    /// </summary>
    public GameObject m_QQObj;
    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject ReturnBtnObj;

    /// <summary>
    /// Set once an avatar change has been sent. While it is true, further avatar clicks are
    /// ignored.
    /// </summary>
    [HideInInspector]
    public bool bIsSendHead;

    static SettingPanel _instance = null;

    void Start()
    {
        // Instance is assigned only in Start, so it is null for any caller that runs earlier.
        _instance = this;
        // Plays the enter animation as soon as the panel starts.
        JumpOut();
        m_QQObj.SetActive(false);
    }

    public static SettingPanel Instance
    {
        get
        {
            return _instance;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 跳出面板
    /// </summary>
    public void JumpOut()
    {
        _animtaion.Play("JumpOut");

    }
    /// <summary>
    /// 跳入面板
    /// </summary>
    public void JumpIn()
    {
        _animtaion.Play("JumpIn");

    }
}
