/*
 * Back button of the sign-in popup, with press and release animations. Click clears
 * MainBtnsCtr.ITReturn, plays the canvas's JumpIn, and creates the pay-video guide once if
 * SignCanvas.bCreateGuild is set, clearing that flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SignReturn : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public Animation _animation;
    void Start()
    {
    }

    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void Click()
    { 
        MainBtnsCtr.Instance.ITReturn = null;
        SignCanvas.Instance.JumpIn();
        if(SignCanvas.Instance.bCreateGuild)
        {
            Commons.Instance.CreatePayVedioGuild();

            SignCanvas.Instance.bCreateGuild = false;
        }
    }
}
