using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 重连系统
/// </summary>
public class NetSystem : MonoBehaviour
{

    public GameObject netSystemObj;
    public DELE_VOID m_sureCallFun;
    public DELE_VOID m_cancelCallFun;
    static NetSystem m_instance;
    public GameObject sureBtnObj;
    public GameObject cancelBtnObj;

    public Text m_DesText, m_SureText, m_CancelText;

    void Awake()
    {
        m_instance = this;
    }

    /// <summary>
    /// Clearing the callbacks when disabled keeps a stale handler from running when the dialog is
    /// shown again.
    /// </summary>
    void OnDisable()
    {
        m_sureCallFun = null;
        m_cancelCallFun = null;
    }
    public static NetSystem Instance { get { return m_instance; } set { m_instance = value; } }
    /// <summary>
    /// 打开重连弹框
    /// </summary>
    /// <param name="str">描述</param>
    /// <param name="sureText">确认按钮名称</param>
    /// <param name="cancelText">取消按钮名称</param>
    /// <param name="sureCallFun">确认按钮回调</param>
    /// <param name="cancelCallFun">取消按钮回调</param>
    /// <param name="isCancel">是否生成取消按钮</param>
    public void OpenSystem(string str, string sureText = "", string cancelText = "", DELE_VOID sureCallFun = null, DELE_VOID cancelCallFun = null, bool isCancel = true)
    {
        m_DesText.text = str;
        m_SureText.text = sureText;
        m_CancelText.text = cancelText;
        m_sureCallFun = sureCallFun;
        m_cancelCallFun = cancelCallFun;
        cancelBtnObj.SetActive(isCancel);
        netSystemObj.SetActive(true);
    }

    void Start()
    {
        // Listeners are added once in Start and read the current fields at click time. The
        // confirm callback runs after the dialog hides, so it may open it again.
        sureBtnObj.GetComponent<Button>().onClick.AddListener(()=>
        {
            netSystemObj.SetActive(false);
            if (m_sureCallFun != null) m_sureCallFun();
        });
        cancelBtnObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (m_cancelCallFun != null) m_cancelCallFun();
            netSystemObj.SetActive(false);
        });
    }
}
