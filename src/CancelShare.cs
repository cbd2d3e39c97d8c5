/*
 * Closes the share-type panel when this button is clicked by starting the shrink animation on the
 * panel script that the memory panel holds. Pressing and releasing only play the Press and Normal
 * clips on the assigned Animation, so the button itself keeps no state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CancelShare : MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler 
{
    public GameObject FahterObj;
    public Animation _animation;
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {

    }
    public void Click()
    {

    }
    /// <summary>
    /// 点击响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.StartClose();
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
