/*
 * Return button that plays "Press" on pointer down and "Normal" on release. On Click it makes the
 * calendar panel play JumpIn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CalendarReturn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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
        CalendarPanel.Instance.JumpIn();
    }
}
