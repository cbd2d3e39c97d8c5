using UnityEngine;

public class MicroChatTwoPanel : MonoBehaviour
{
    public static MicroChatTwoPanel Instance;
    public Transform MesFrameScript;
    public Transform SendRecivBtnScript;
}
