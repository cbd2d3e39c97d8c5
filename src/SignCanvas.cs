/*
 * Root of the sign-in popup. Start registers it as Instance and as MainBtnsCtr.ITReturn, so Return
 * forwards to SignReturn.Click. Click destroys the canvas and shows the main UI, unless
 * bIsGuildChange is set, in which case it only clears that flag.
 */
using UnityEngine;

public class SignCanvas : MonoBehaviour,InterFReturn
{
    public Signs SignsScript;
    public Animation _animation;
    /// <summary>
    /// SignReturn.Click reads this and clears it after creating the pay-video guide once.
    /// </summary>
    public bool bCreateGuild = false;
    private static SignCanvas _instance;

    public SignReturn _signReturn;
    [HideInInspector]
    public bool bHasVedio=false;
    public GameObject FreeVidioBtn;
	// Use this for initialization
	void Start ()
	{
		_instance = this;
        MainBtnsCtr.Instance.ITReturn = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    //signs
    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    public void Click()
    {
        if(!MainBtnsCtr.Instance.bIsGuildChange)
            GameMain.Instance.ShowUI ();
        else
            MainBtnsCtr.Instance.bIsGuildChange =false;
        GameObject.Destroy (this.gameObject);
    }

    public void JumpOver()
    {}

    public void Return()
    {
        _signReturn.Click();
    }

	public static SignCanvas Instance
	{
		get{
			return _instance;
		}
	}
}
