using UnityEngine;

/// <summary>The micro chat with a girl: its message frame and its send button, which the guide points at.</summary>
public class MicroChatTwoPanel : MonoBehaviour
{
    public static MicroChatTwoPanel Instance;
    public Transform MesFrameScript;
    public Transform SendRecivBtnScript;

    void Awake()
    {
        Instance = this;
    }
}
