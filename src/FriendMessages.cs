/*
 * The FriendMessage list that FriendCircle reaches through its FriendMessagesScript field.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendMessages : MonoBehaviour
{
    public List<FriendMessage> List_FriendMes = new List<FriendMessage>();
}
