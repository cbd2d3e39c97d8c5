/*
 * Calendar screen that records itself as the static instance and may start a first-time guide. It
 * plays jump animations and, on Click, returns to the main UI by destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CalendarPanel : MonoBehaviour
{
    public CalendarNumbers CalendarNumbersScript;

    public Animation _animation;

    public Text _describeText;

    public Text _monthText;

    public Transform ReturnTrans;

    static CalendarPanel _instance;

    public static CalendarPanel Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        // Instance stays null until Start runs, so CalendarReturn.Click before then throws.
        _instance = this;

        // The guide runs only when the "CalendarNew" key is missing and byGirlOrder is zero or
        // less.
        if (!PlayerPrefs.HasKey("CalendarNew"))
        {
            if (Commons.Instance.byGirlOrder > 0)
                return;

            Commons.Instance.CreateGuide();
            Commons.Instance.GuideCanvasScript.CalenderEvent0();
        }
    }

    void Update()
    {

    }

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
        GameMain.Instance.ShowUI();
        Destroy(gameObject);
    }

    public void JumpOver()
    {

    }
}
