/*
 * A button that, when clicked, calls FBShare in Commons with the portrait the memory panel
 * currently has selected (its iWitchXZ value). Pointer down and up only switch the button between
 * its Press and Normal animation clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FBShareBtn : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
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
        Commons.Instance.FBShare(MemoryPanel.Instance.MemoryXieZhensScript.iWitchXZ);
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
