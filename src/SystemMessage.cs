using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog with title, content, sure and cancel buttons (and a close button). SetMessage shows
/// it; sure, cancel and close each run their callback and close it.
/// </summary>
public class SystemMessage : MonoBehaviour
{
    public static SystemMessage Instance;
    /// <summary>The dialog itself ("SystemMessage" under SystemCanvas), hidden until SetMessage.</summary>
    public GameObject SystemMessageObj;
    public Text TitleTxt;
    public Text ContentTxt;
    /// <summary>The sure button's label, set by Set_SureButtonName.</summary>
    public Text SureTxt;
    public GameObject CancelObj;
    public Text CancelTxt;
    public GameObject CloseObj;
    private string m_CancelDefault;
    private DELE_VOID m_SureCallFun;
    private DELE_VOID m_CancelCallFun;
    private DELE_VOID m_CloseCallFun;

    void Awake()
    {
        Instance = this;
        m_CancelDefault = CancelTxt.text;
        SystemMessageObj.SetActive(false);
    }

    public void Set_SureButtonName(string name)
    {
        SureTxt.text = name;
    }

    /// <summary>
    /// cancelName: the cancel button's text (empty keeps its own); the cancel button shows only
    /// with isCancel.
    /// </summary>
    public void SetMessage(string title, string content, string cancelName, DELE_VOID sureCallFun = null, DELE_VOID cancelCallFun = null, bool isCancel = false)
    {
        SetMessage(title, content, cancelName, sureCallFun, cancelCallFun, null, isCancel, false);
    }

    /// <summary>As above, with a close button (shown with isClose) that runs closeCallFun.</summary>
    public void SetMessage(string title, string content, string cancelName, DELE_VOID sureCallFun, DELE_VOID cancelCallFun, DELE_VOID closeCallFun, bool isCancel, bool isClose)
    {
        TitleTxt.text = title;
        ContentTxt.text = content;
        CancelTxt.text = string.IsNullOrEmpty(cancelName) ? m_CancelDefault : cancelName;
        CancelObj.SetActive(isCancel);
        CloseObj.SetActive(isClose);
        m_SureCallFun = sureCallFun;
        m_CancelCallFun = cancelCallFun;
        m_CloseCallFun = closeCallFun;
        SystemMessageObj.SetActive(true);
    }

    //确定
    public void SureClick()
    {
        Close(m_SureCallFun);
    }

    //取消
    public void CancelClick()
    {
        Close(m_CancelCallFun);
    }

    //关闭
    public void CloseClick()
    {
        Close(m_CloseCallFun);
    }

    /// <summary>Hides the dialog first, so the callback may open the next one.</summary>
    void Close(DELE_VOID callFun)
    {
        m_SureCallFun = null;
        m_CancelCallFun = null;
        m_CloseCallFun = null;
        SystemMessageObj.SetActive(false);
        if (callFun != null)
            callFun();
    }
}
