/*
 * A slide switch for background music, stored in Commons.MusicSwitch and in the SetMusic
 * preference. Start places the knob according to the saved value. A click flips the value and
 * saves it at once. A repeating call then moves the knob between x = 100 and x = -55, and
 * isSwitching blocks further clicks until the slide is done.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SettingMUCSwitch : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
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
        if (!PlayerPrefs.HasKey("SetMusic"))
        {
            // A first run only stores 0, leaving the knob where the scene put it and leaving
            // Commons.MusicSwitch unchanged.
            PlayerPrefs.SetInt("SetMusic", 0);
        }
        else
        {
            Commons.MusicSwitch =(byte) PlayerPrefs.GetInt("SetMusic");
            if (Commons.MusicSwitch == 0)
            {
                // f_timer is still zero here, so Lerp returns its first value: the knob sits at
                // 100 for value 0 and at -55 for value 1.
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100, -55, f_timer), 0, 0);
            }
            else
            {
                SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55, 100, f_timer), 0,0);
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
        if (Commons.MusicSwitch == 0)
        {
            Commons.MusicSwitch = 1;
            // f_timer grows by 0.07 every 0.02 seconds, so it passes 1 on the 15th call (0.98,
            // then 1.05), about 0.28 seconds after the first. Lerp clamps at 1, so the knob ends
            // exactly at its end point.
            InvokeRepeating("Close", 0, 0.02f);
        }
        else
        {
            Commons.MusicSwitch = 0;
            InvokeRepeating("Open", 0, 0.02f);
        }


        PlayerPrefs.SetInt("SetMusic", Commons.MusicSwitch);
    }
    /// <summary>
    /// 开启背景音乐
    /// </summary>
    private void Open()
    {
        f_timer += 0.07f;
        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(-55, 100, f_timer), 0, 0);
        if (f_timer >= 1)
        {
            CancelInvoke("Open");
            isSwitching = false;
            // By the time this runs, the new value is already in Commons.MusicSwitch and in the
            // preference.
            MainAudioSources.Instance.OpenBackMusic();
        }
    }
    /// <summary>
    /// 关闭背景音乐
    /// </summary>
    private void Close()
    {
        f_timer += 0.07f;

        SwitchTrans.localPosition = new Vector3(Mathf.Lerp(100, -55, f_timer), 0, 0);

        if (f_timer >= 1)
        {
            CancelInvoke("Close");
            isSwitching = false;
            MainAudioSources.Instance.OpenBackMusic();
        }
    }

}
