/*
 * Sends the feedback typed into m_InputField to the web server, refusing empty text and any repeat
 * send within timeInterval of the last one. The last send time is kept in the sendTicklingTime
 * preference. The request carries nickname, content and channel through RequestHttp.data and a
 * signed URL, and on success it shows a message and clears the field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingSMBtn : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
    public Animation _animation;
    public InputField m_InputField;
    private int timeInterval = 300;
    // Use this for initialization
    void Start()
    {
    
    }
    private void OnEnable()
    {
        // The field is emptied each time this object is enabled, so old text is not shown again.
        if (m_InputField)
            m_InputField.text = string.Empty;
    }
    public void Click()
    {
        if (string.IsNullOrEmpty(m_InputField.text))
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "请输入反馈内容！",string.Empty, null, null);
            return;
        }
        string time = PlayerPrefs.GetString("sendTicklingTime");
        if (!string.IsNullOrEmpty(time))
        {
            long timeNum = long.Parse(time);
            // For example, if the last send was stored as 1000 and now is 1100, 100 is under 300,
            // so the message shows 200 remaining.
            if(Util.GetTimeStamp() - timeNum < timeInterval)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "发送间隔限制，剩余时间："+(timeInterval - (Util.GetTimeStamp() - timeNum))+"秒", string.Empty, null, null);
                return;
            }
        }
        // The time is saved before the request runs, so the limit counts from the attempt rather
        // than from a success.
        PlayerPrefs.SetString("sendTicklingTime",Util.GetTimeStamp().ToString());
        RequestHttp.data.Clear();
        RequestHttp.data.Add("nickname", GameMain.m_RoleData.Name);
        RequestHttp.data.Add("content", m_InputField.text);
        RequestHttp.data.Add("channel", ChannelMgr.Instance.CHANNEL);
        Debug.Log("-----channel:" + ChannelMgr.Instance.CHANNEL);
        StartCoroutine(RequestHttp.Post(CurrentBundleVersion.webServerIp + "feedback/?sign=" + Util.CreatSign(), (string text)=>
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "反馈成功！", string.Empty, null, null);
            if (m_InputField)
                m_InputField.text = string.Empty;
        }));
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
}
