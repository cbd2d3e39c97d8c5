using System.Collections.Generic;
using UnityEngine;

public class FriendCircle : MonoBehaviour
{
    public static FriendCircle Instance;
    public GameObject PYesndMes;
    public FriendMessages FriendMessagesScript;
}
