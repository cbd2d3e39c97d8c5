/*
 * The share button for the selected portrait. A click takes the file name from the memory panel's
 * m_ChoicePath and passes the large image's texture to Util.ShareTextureBlender. That method's
 * callback hands the result string to ChannelMgr.Shell as a photo share. Press and release play
 * button animations.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class XZShareBtn : MonoBehaviour,IPointerClickHandler,IPointerDownHandler,IPointerUpHandler 
{
    public Animation _animation;

    static DELE_VOID_STRING shareCallback;

    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    /// <summary>
    /// 过期方法，QQ与微信的合并
    /// </summary>
    public void Click()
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
    /// <summary>
    /// 点击响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerClick(PointerEventData eventData)
    {
        string filename = System.IO.Path.GetFileName(MemoryPanel.Instance.MemoryXieZhensScript.m_ChoicePath);
        Util.ShareTextureBlender(MemoryPanel.Instance.MemoryXieZhensScript._bigImg.texture,filename,(pstr) => {
            ChannelMgr.Instance.Shell(ShareType.Photo, pstr, "女神驾到写真", "女神驾到写真集", string.Empty);
        });
    }
}
