/*
 * A slide switch for sound effects, kept in Commons.MusEffSwitch and the SetEffect preference.
 * Start places the knob according to the saved value. A click plays the button sound, flips and
 * saves the value, then slides the knob with a repeating call while isSwitching blocks more
 * clicks. When the slide finishes, MainAudioSources.OpenEffectMusic is called in either direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingMUESwitch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Transform SwitchTrans;
    /// <summary>
    /// 开关是否正在进行
    /// </summary>
    private bool isSwitching;
    /// <summary>
    /// Lerp计时
    /// </summary>
    private float f_timer;
    void Start()
    {
        if (!PlayerPrefs.HasKey("SetEffect"))
        {
            // A first run only stores 0, leaving the knob where the scene put it and leaving
            // Commons.MusEffSwitch unchanged.
            PlayerPrefs.SetInt("SetEffect", 0);
        }
        else
        {
            Commons.MusEffSwitch = (byte)PlayerPrefs.GetInt("SetEffect");
            if (Commons.MusEffSwitch == 0)
            {
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100, -55, f_timer), 0, 0);
            }
            else
            {
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55, 100, f_timer), 0, 0);
            }
        }
    }
    void Update()
    {

    }

    public void OnPointerDown(PointerEventData dataData)
    {

    }
    public void OnPointerUp(PointerEventData dataData)
    {

    }
    /// <summary>
    /// 点击这个物件
    /// </summary>
    /// <param name="dataData"></param>
    public void OnPointerClick(PointerEventData dataData)
    {
        if (isSwitching)
            return;
        StartSwitch();
    }
    /// <summary>
    /// 开始设置开关了
    /// </summary>
    private void StartSwitch()
    {
        isSwitching = true;
        f_timer = 0;
        if (Commons.MusEffSwitch == 0)
        {
            // In this branch the click sound plays before the value changes to 1, while in the
            // other branch it plays after the value changes to 0.
            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
            Commons.MusEffSwitch = 1;
            InvokeRepeating("Close", 0, 0.02f);
        }
        else
        {
            Commons.MusEffSwitch = 0;
            MainAudioSources.Instance.PlayEffectSound(eButtons.botton);
            InvokeRepeating("Open", 0, 0.02f);
        }


        PlayerPrefs.SetInt("SetEffect", Commons.MusEffSwitch);
    }
    /// <summary>
    /// 开启音效
    /// </summary>
    private void Open()
    {
        // Each 0.02-second tick adds 0.07, so the slide from -55 to 100 finishes on the 15th tick,
        // when f_timer reaches 1.05.
        f_timer += 0.07f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55, 100, f_timer), 0, 0);
        if (f_timer >= 1)
        {
            CancelInvoke("Open");
            isSwitching = false;
            MainAudioSources.Instance.OpenEffectMusic();
        }
    }
    /// <summary>
    /// 关闭音效
    /// </summary>
    private void Close()
    {
        f_timer += 0.07f;

        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100, -55, f_timer), 0, 0);

        if (f_timer >= 1)
        {
            CancelInvoke("Close");
            isSwitching = false;
            MainAudioSources.Instance.OpenEffectMusic();
        }
    }

}
