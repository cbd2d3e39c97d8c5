using UnityEngine;

public enum eButtons
{
    botton,
    botton02,
    bottonno,
    buy,
    close,
}

/// <summary>
/// Background music, button sounds and guide voices, each on its own AudioSource.
/// Commons.MusicSwitch and Commons.MusEffSwitch (0 on, 1 off) say what may sound.
/// </summary>
public class MainAudioSources : MonoBehaviour
{
    public static MainAudioSources Instance;
    public AudioSource BackMusicSource;
    public AudioSource EffectSource;
    public AudioSource GuideSource;
    //音效路径
    private const string EffectPath = "Music/Buttons/";
    private const string GuidePath = "Music/Guide/guide";

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The switches saved by the settings screen.
        Commons.MusicSwitch = (byte)PlayerPrefs.GetInt("SetMusic");
        Commons.MusEffSwitch = (byte)PlayerPrefs.GetInt("SetEffect");
        OpenBackMusic();
        OpenEffectMusic();
    }

    public void PlayEffectSound(eButtons button)
    {
        if (Commons.MusEffSwitch != 0)
            return;
        EffectSource.PlayOneShot(Resources.Load(EffectPath + button, typeof(AudioClip)) as AudioClip);
    }

    /// <summary>The guide's voice line index; a new line cuts the one playing.</summary>
    public void PlayGuildSound(int index)
    {
        if (Commons.MusEffSwitch != 0)
            return;
        GuideSource.clip = Resources.Load(GuidePath + index, typeof(AudioClip)) as AudioClip;
        GuideSource.Play();
    }

    /// <summary>Starts or stops the background music as MusicSwitch says.</summary>
    public void OpenBackMusic()
    {
        if (Commons.MusicSwitch == 0)
        {
            if (!BackMusicSource.isPlaying)
                BackMusicSource.Play();
        }
        else
        {
            BackMusicSource.Stop();
        }
    }

    /// <summary>Mutes or unmutes the effects and the guide voice as MusEffSwitch says.</summary>
    public void OpenEffectMusic()
    {
        EffectSource.mute = Commons.MusEffSwitch != 0;
        GuideSource.mute = Commons.MusEffSwitch != 0;
        if (Commons.MusEffSwitch != 0)
            GuideSource.Stop();
    }
}
