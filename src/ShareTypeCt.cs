/*
 * Animates the scale of the share-type panel with repeating calls every 0.02 seconds. StartBig
 * grows the panel from 0 to 1.1 and then settles it to 1. StartClose shrinks it from 1 to 0, then
 * clears bIsInShare on the memory panel script and hides the panel.
 */
using UnityEngine;

public class ShareTypeCt : MonoBehaviour
{
    public Transform PanelTrans;
    private float f_timer;
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    public void StartBig()
    {
        f_timer = 0;
        InvokeRepeating("Big1", 0, 0.02f);
    }
    private void Big1()
    {
        f_timer+=0.08F;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(0, 1.1f, f_timer),Mathf.Lerp(0, 1.1f, f_timer), 1f);
        if (f_timer >= 1)
        {
            f_timer = 0;
            // Big2 is started before Big1 is cancelled. CancelInvoke by name stops only Big1, so
            // Big2 keeps running. At 0.08 per tick, each stage takes 13 ticks.
            InvokeRepeating("Big2", 0, 0.02f);
            CancelInvoke("Big1");
        }
    }
    private void Big2()
    {
        f_timer+=0.08F;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(1.1f, 1f, f_timer), Mathf.Lerp(1.1f, 1f, f_timer), 1f);
        if (f_timer >= 1)
        {
            f_timer = 0;
            CancelInvoke("Big2");
        }
    }
    public void StartClose()
    {
        f_timer = 0;
        InvokeRepeating("Close", 0, 0.02f);

    }
    private void Close()
    {
        // At 0.1 per tick, the shrink reaches zero after about ten ticks.
        f_timer+=0.1F;
        PanelTrans.transform.localScale = new Vector3(Mathf.Lerp(1, 0f, f_timer), Mathf.Lerp(1, 0, f_timer), 1f);
        if (f_timer >= 1)
        {
            CancelInvoke("Close");
            MemoryPanel.Instance.MemoryXieZhensScript.bIsInShare = false;
            MemoryPanel.Instance.MemoryXieZhensScript.ShareTypeCtScript.gameObject.SetActive(false);
        }
    }
}
