/*
 * One day cell of the sign-in calendar, driven by pointer events. InitSign fills the icon, count
 * badge, double marker and day label. Once _signedImg is enabled, the cell ignores presses and
 * clicks. A click either marks the cell locally, reports the day as already signed, or asks for
 * confirmation and then sends CTS_SignIn type 0 through NormalSign. Vedio shows an ad and sends
 * type 1 when AdShow fires. Both send paths write SigninCount to PlayerPrefs "SignCount", which
 * the click check compares against.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ProtoSignIn;
using Utility;

public class Sign : MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler {

    public Animation _animation;
    public Text _countText;
    public Text _doubleText;
    public Image _signedImg;
    public Image _iconImg;
    public Image _numberBackImg;
    public Text _dayTxt;

    private bool b_isDouble;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Click()
    {
    }

    public void OnPointerDown(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        _animation.Play("Normal");
    }
    public void OnPointerClick(PointerEventData dataData)
    {
        if (_signedImg.enabled)
            return;
        if (GameMain.m_RoleData.BinaryData.SigninActivity == 1)
        {
            // A stored "SignCount" that differs from the server count means the server's latest
            // sign-in has not been shown yet, so that cell is marked and the stored value is
            // brought level.
            if (PlayerPrefs.GetInt("SignCount") != GameMain.m_RoleData.BinaryData.SigninCount)
            {
                // SigninCount is 1-based: a count of 3 marks arr_signs[2], and a count of 0 would
                // index -1 and throw.
                SignCanvas.Instance.SignsScript.arr_signs[GameMain.m_RoleData.BinaryData.SigninCount - 1].HasSigned();
                PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);
            }
            else
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("签到", "今天已经签到过了哟～", string.Empty, HasSign);

                MainAudioSources.Instance.PlayEffectSound(eButtons.close);
            }
        } 
        else
        {
            SystemMessage.Instance.Set_SureButtonName("签到");
            SystemMessage.Instance.SetMessage("签到", "签到获得奖励", string.Empty, NormalSign, null,null,true,true);

            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
        }
       
    }

    public void InitSign(string icon,int count,byte isDouble,byte day)
    {
        if (isDouble == 1)
        {
            _doubleText.enabled = true;
            b_isDouble = true;
        }
        else
        {
            b_isDouble = false;
            _doubleText.enabled = false;
        }

        UIResourceLoadMgr.LoadAsset_Sprite(icon,null,_iconImg);

        // A count of 1 hides the badge and its backing image; a count of 5 shows "5".
        if (count == 1)
        {
            _countText.enabled = false;
            _numberBackImg.enabled = false;
        } 
        else
        {
            _countText.text = count.ToString();
            _countText.enabled = true;
            _numberBackImg.enabled = true;
        }

        _dayTxt.text = "第"+day+"天";
    }

    public void HasSigned()
    {
        _signedImg.enabled = true;
    }

    public void Vedio()
    {
        // Removing before adding keeps a single listener however often Vedio is called.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
        Singleton<EventManager>.Instance.AddEventListener(EventID.AdShow, SendVedioToServer);
        Singleton<AdMgr>.Instance.ShowAd(AdsSeat.unKnow);
    }

    void OnDisable()
    {
        // Dropping the listener here means an ad that finishes after the cell is disabled sends
        // nothing.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);
    }

    public void SendVedioToServer(object[] obj)
    {
        // The listener removes itself first, so later AdShow events from other ads do not send
        // another sign-in.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.AdShow, SendVedioToServer);

        CTS_SignIn signIn = new CTS_SignIn();
        signIn.type = 1;
        ManagerScript.Instance.m_ClientNetwork.Send(signIn, (byte)MySendMessage.eCGC_MESSAGE.CTS_SIGNIN, 1, false);
        TalkingDataCtr.Instance.GuangGao();
        // This stores the SigninCount known at send time, not a value from the server's reply.
        PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);
    }

    public void NormalSign()
    {
        CTS_SignIn signIn = new CTS_SignIn();
        signIn.type = 0;
        ManagerScript.Instance.m_ClientNetwork.Send(signIn, (byte)MySendMessage.eCGC_MESSAGE.CTS_SIGNIN, 1, false);

        PlayerPrefs.SetInt("SignCount", GameMain.m_RoleData.BinaryData.SigninCount);
    }

    void HasSign()
    {
    }

    public bool IsDouble
    {
        get { return b_isDouble; }
    }
}
