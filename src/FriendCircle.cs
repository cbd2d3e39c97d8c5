using System.Collections.Generic;
using UnityEngine;

/// <summary>The girl's friend circle: its messages and the send button of a comment, which the guide points at.</summary>
public class FriendCircle : MonoBehaviour
{
    public static FriendCircle Instance;
    public GameObject PYesndMes;
    public FriendMessages FriendMessagesScript;

    void Awake()
    {
        Instance = this;
    }
}
