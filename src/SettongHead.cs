/*
 * One avatar entry in the picker that SettingHeads builds. SetHead stores the entry's order and
 * loads the matching texture, marking the entry as selected when the order equals the player's
 * current head. IsUnlock shows or hides the lock image based on the first girl's day count. Click
 * reads that lock image: a locked head only shows its description, while an unlocked one sends the
 * change by HTTP and by TCP.
 */
using UnityEngine;
using UnityEngine.UI;
using Protocol;
using UnityEngine.EventSystems;

public class SettongHead : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler
{
    public RawImage _headImg;
    /// <summary>
    /// 被选中Img
    /// </summary>
    public Image _selectImg;
    /// <summary>
    /// 解锁img
    /// </summary>
    public Image _lockImg;
    public Animation _animation;
    /// <summary>
    /// 被设置的编号
    /// </summary>
    public byte by_order;
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="order"></param>
    public void SetHead(byte order)
    {
        by_order = order;
        IESetHead();
    }
    /// <summary>
    /// Down按键按下响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }
    /// <summary>
    /// 鼠标拾起响应
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }
    /// <summary>
    /// 点击这个头像
    /// </summary>
    public void Click()
    {
        // The enabled state of the lock image, set by IsUnlock, also serves as the lock flag here.
        if (_lockImg.enabled)
        {
            SettingPanel.Instance.SettingHeadsScript.SetDesTxt(by_order);
        }
        else
        {
            // bIsSendHead stops a second change while one is pending; this method sets it and
            // never clears it.
            if (SettingPanel.Instance.bIsSendHead)
            {
                return;
            }
            SettingPanel.Instance.SettingHeadsScript.SetDesTxtNull();

            WWWForm wwwF = new WWWForm();
            wwwF.AddField("image", by_order);
            NetLinkerManager.Http_Post_Bytes_Sign("user/image", wwwF, null, null, 5,true);
            //--------修改头像tcp协议------
            ProtoMain.CTS_SetHead ctsSetHead = new ProtoMain.CTS_SetHead();
            ctsSetHead.type = 0;
            ctsSetHead.id = by_order;
            ManagerScript.Instance.m_ClientNetwork.Send(ctsSetHead, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SetHead);
            SettingPanel.Instance.bIsSendHead = true;
            // NowSH records the head that was just requested, while LastSH still points to the
            // head that was marked selected before.
            SettingPanel.Instance.SettingHeadsScript.NowSH = this;
        }

    }
    /// <summary>
    /// 内部设置头像
    /// </summary>
    private void IESetHead()
    {
        string imgName = string.Format("touxiang_man_{0}",by_order);
        UIResourceLoadMgr.LoadAsset_Texture(imgName,o=>{
            // This check runs inside the load callback, so the selection mark appears only after
            // the texture load calls back.
            if (GameMain.m_RoleData.BinaryData.Head == by_order)
           {
               _selectImg.enabled = true;
              SettingPanel.Instance.SettingHeadsScript.LastSH = this;
           }
        },_headImg);
    }
    /// <summary>
    /// 被选择了
    /// </summary>
    public void Select()
    {
        SettingPanel.Instance.SettingHeadsScript.LastSH = this;
        _selectImg.enabled = true;
    }
    /// <summary>
    /// 这个头像取消被选中
    /// </summary>
    public void DisSelect()
    {
        _selectImg.enabled = false;
    }
    /// <summary>
    /// 每个头象根据解锁时间判断是否能被选择
    /// </summary>
    /// <param name="unlockDay"></param>
    public void IsUnlock(byte unlockDay)
    {

        // For example, with Day 3, a head that needs day 5 stays locked and a head that needs day
        // 3 unlocks, because the test is greater-or-equal.
        if (GameMain.m_GirlInfo[0].Day >= unlockDay)
        {
            //解锁
            _lockImg.enabled = false;
        }
        else
        {
            //没解锁
            _lockImg.enabled = true;
        }

    }
}
