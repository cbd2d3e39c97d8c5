using UnityEngine;

/// <summary>
/// The memory (photo album) panel: its photo list, and the buttons of its movies and voices, which
/// make sure the file is on the device (ServerRes asks for it and downloads it when missing).
/// </summary>
public class MemoryPanel : MonoBehaviour
{
    public static MemoryPanel Instance;
    public MemoryXieZhens MemoryXieZhensScript;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>回忆视频按钮</summary>
    public void OnClickMovie(string name)
    {
        StartCoroutine(ServerRes.Instance.CheckMovieRes(name));
    }

    /// <summary>回忆语音按钮</summary>
    public void OnClickVoice(string name)
    {
        StartCoroutine(ServerRes.Instance.CheckVoiceRes(name));
    }
}
