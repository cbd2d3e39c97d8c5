/*
 * Drives the lock tip on one clothing slot from server counts. SetUnLockTxt first lets the linked
 * ClothSelect auto-unlock, then shows either the owned-set count or the piece progress, and
 * records the resulting state in byCanUnlock. The limit methods override the label and force state
 * 2, and GetLockType lets other code read or overwrite that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothLockTip : MonoBehaviour
{
    public ClothSelect ClothSelect;
    public Text LcokTxt;
    public Text ComCrossTxt;
    public Text EuipTxt;
    public Text SuiPianTxt;
    public Text UnLockTxt;
    public Image Point1Img;
    public GameObject PointObj;

    /// <summary>
    /// State codes: 0 when Count is above zero and the cloth is not worn; 4 when it is worn or
    /// EquipShow ran; 1 when Count is zero and pieces are short; 2 when canGet is 1 or a limit
    /// method ran; 3 when owned pieces reach the total.
    /// </summary>
    byte byCanUnlock=0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 改变锁定提示
    /// </summary>
    public void SetUnLockTxt(ushort ownPeace, ushort totalPeace, byte canGet,int Count,byte SpEvent)
    {
        this.ClothSelect.AutoUnLock(Count,SpEvent);
        // A negative Count matches neither branch, so only AutoUnLock runs and every label keeps
        // its previous state.
        if (Count>0)
        {
            // Compares the cloth worn by the current girl with this slot's id; a match registers
            // this slot as the equipped selection.
            if (ClothPanel.Instance.Dic_GirlWear[ClothPanel.Instance.ClothChangeScript.GirlRealId].iWeardId==this.ClothSelect.iClothId)
            {
                ClothPanel.Instance.ClothChangeScript.ClothSelectsScript.EquipClothSelect = this.ClothSelect;
                EuipTxt.gameObject.SetActive(true);
                ComCrossTxt.gameObject.SetActive(false);
                LcokTxt.gameObject.SetActive(false);
                byCanUnlock = 4;
                ComCrossTxt.transform.parent.gameObject.SetActive(true);
            }
            else {
                byCanUnlock = 0;
                EuipTxt.gameObject.SetActive(false);
                ComCrossTxt.gameObject.SetActive(false);
                LcokTxt.gameObject.SetActive(false);
                ComCrossTxt.transform.parent.gameObject.SetActive(false);
            }

            SuiPianTxt.enabled = false;
            UnLockTxt.transform.parent.gameObject.SetActive(true);
            // For example, a Count of 2 shows "2套".
            UnLockTxt.text = string.Format("{0}套", Count);
            PointObj.SetActive(false);
            Point1Img.enabled = false;
      
        }
        else if (Count==0)
        {
            SuiPianTxt.text = ownPeace + "/" + totalPeace;
            SuiPianTxt.enabled = true;
            UnLockTxt.transform.parent.gameObject.SetActive(false);
            EuipTxt.gameObject.SetActive(false);
            Point1Img.enabled = true;
            PointObj.SetActive(true);

            // canGet 1 takes priority over piece counts; otherwise ownPeace 10 of totalPeace 10
            // gives state 3, and 9 of 10 gives state 1.
            if (canGet==1)
            {
                byCanUnlock = 2;
            }
            else if (ownPeace >= totalPeace)
            {
                byCanUnlock = 3;                
                SetNotLimit();
            }
            else {
                byCanUnlock = 1;
            }
            ComCrossTxt.transform.parent.gameObject.SetActive(true);
            if (byCanUnlock==3)
            {
                ComCrossTxt.gameObject.SetActive(true);
                LcokTxt.gameObject.SetActive(false);
            }
            else {
                ComCrossTxt.gameObject.SetActive(false);
                LcokTxt.gameObject.SetActive(true);
            }
            // Runs after the label choice above, so canGet 4 to 7 rewrite ComCrossTxt's text and
            // force state 2 even where state 3 had shown the combine label; in that case the lock
            // label stays hidden.
            if (canGet==4)
            {
                SetLimit();
            }
            else if (canGet == 5)
            {
                SetNot520Limit();
            }
            else if (canGet == 6)
            {
                DLCLimit();
            }
            else if (canGet == 7)
            {
                PresentLimit();
            }
            // A level of 1 hides the piece counter and its point image, whatever the branches
            // above chose.
            if (ClothSelect.GetLevel==1)
            {
                NoPeace();
            }
        }

       
    }
    /// <summary>
    /// Hides EuipTxt and its parent and resets the state to 0; EquipShow does the reverse and sets
    /// 4.
    /// </summary>
    public void CancelEquip()
    {
        byCanUnlock = 0;
        EuipTxt.transform.parent.gameObject.SetActive(false);
        EuipTxt.gameObject.SetActive(false);        
    }
    public void EquipShow()
    {
        byCanUnlock = 4;
        EuipTxt.transform.parent.gameObject.SetActive(true);
        EuipTxt.gameObject.SetActive(true);
    }
    /// <summary>
    /// 520活动限定
    /// </summary>
    public void SetLimit()
    {
        ComCrossTxt.text = "520限定";
        byCanUnlock = 2;
        SuiPianTxt.enabled = false;
        Point1Img.enabled = false;
    }
    public void SetNot520Limit()
    {
        ComCrossTxt.text = "限定";
        byCanUnlock = 2;
        SuiPianTxt.enabled = false;
        Point1Img.enabled = false;
    }
    public void SetNotLimit()
    {
        ComCrossTxt.text = "可合成";
    }
    public void DLCLimit()
    {
        ComCrossTxt.text = "DLC限定";
        byCanUnlock = 2;
        SuiPianTxt.enabled = false;
        Point1Img.enabled = false;
    }
    public void PresentLimit()
    {
        ComCrossTxt.text = "礼包限定";
        byCanUnlock = 2;
        SuiPianTxt.enabled = false;
        Point1Img.enabled = false;
    }
    public void NoPeace()
    {
        SuiPianTxt.enabled = false;
        Point1Img.enabled = false;
    }
   

    /// <summary>
    /// The setter changes the state without updating any label.
    /// </summary>
    public byte GetLockType
    {
        get
        {
            return byCanUnlock;
        }
        set
        {
            byCanUnlock = value;
        }
    }
}
