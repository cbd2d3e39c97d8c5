/*
 * Runs a "connecting" overlay. StartConnect shows the backdrop, centres the panel and starts two
 * repeating 0.02 s invokes: one cycles star sprites, the other builds the label one character at a
 * time. Success hides the overlay after 2 s; failure or cancel hides it at once through MovePos,
 * which stops both invokes and moves the panel to y 3000 instead of destroying it. Instance is
 * only set in Start, so it is null before this object's first Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConnect : MonoBehaviour
{
    public GameObject BackObj;
	public Image StarImg;
	public Sprite[] Arr_Img_stars;
	public Text ConentTxt;
	public Transform CenterTrans;
	private sbyte sby_starStep;
	private float f_starTimer;
	private byte by_contentStep;
	private float f_contentTimer;

    private static ShopConnect _instance;
	// Use this for initialization
	void Start ()
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartConnect()
    {
        sby_starStep = 0;
		// Each tick adds a fixed step to a timer, and the frame changes once the timer reaches 1.
		// At 0.11 per tick the stars advance about every 10 ticks (0.2 s); at 0.09 the text
		// advances about every 12 ticks.
		InvokeRepeating ("StartAing", 0f, 0.02f);
		InvokeRepeating ("StartContent", 0f, 0.02f);
		CenterTrans.localPosition = Vector3.zero;
		BackObj.SetActive (true);
    }

    void StartAing()
    {
        f_starTimer+=0.11f;
		if (f_starTimer >=1)
        {
            // After the frame at index 6 is shown, the step is set to -1, so the next ++ gives 0.
            // Arr_Img_stars therefore needs at least 7 sprites. Each run starts at frame 1,
            // because StartConnect resets the step to 0 before the first increment.
            sby_starStep++;
            StarImg.sprite = Arr_Img_stars[sby_starStep];
            if(sby_starStep>=6)
            {
                sby_starStep = -1;
            }

            f_starTimer = 0;
        }
    }

	void StartContent()
	{
        f_contentTimer+=0.09f;
		if (f_contentTimer >=1)
		{
            // by_contentStep is not reset in StartConnect, so a new run continues the text from
            // where the previous run stopped.
            by_contentStep++;
			switch(by_contentStep)
            {
            case 1:
                ConentTxt.text = "正";
                    break;
			case 2:
                ConentTxt.text = "正在";
				break;
			case 3:
                ConentTxt.text = "正在连";
				break;
			case 4:
                ConentTxt.text = "正在连接";
				break;
			}
            f_contentTimer = 0;

            if (by_contentStep >= 4)
			{
                by_contentStep = 0;
			}
		}
	}

    public void ConnectSuccess()
    {
        Invoke("WaitSuccess",2f);
    }

    void WaitSuccess()
    {
        MovePos();
    }

    void DestoryRec()
    {
		CancelInvoke ("StartAing");
		CancelInvoke ("StartContent");
        // This is the only place the object is destroyed; MovePos only hides the panel.
        GameObject.Destroy(this.gameObject);
    }

    public void ConnectFailed()
    {
        MovePos();
        // The overlay is already hidden when the timeout message appears, and FailedRe is an empty
        // confirm callback.
        SystemMessage.Instance.SetMessage("提示", "连接超时", string.Empty, FailedRe);
    }

    public void Cancel()
    {
        MovePos();
    }

    void WaitFailed()
    {
		CancelInvoke ("StartContent");
        ConentTxt.text = "连接超时";
        Invoke("MovePos", 1f);
    }

    void MovePos()
    {
        BackObj.SetActive(false);
		CancelInvoke ("StartAing");
		CancelInvoke ("StartContent");
        CenterTrans.localPosition = new Vector3(0,3000,0);
    }

    void FailedRe()
    {
    }

	public static ShopConnect Instance
	{
		get{
			return _instance;
		}
	}
}
