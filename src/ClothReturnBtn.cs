/*
 * Gives a button press feedback by playing the Press clip on pointer down and the Normal clip on
 * pointer up, both on the assigned _animation component.
 */
using UnityEngine;
using TinyTeam.UI;

public class ClothReturnBtn : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    public Animation _animation;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    public void Click()
    {
    }
}
