/*
 * One entry in FriendMessages' list, reaching its buttons through FriendBtnsScript.
 */
using UnityEngine;

public class FriendMessage : MonoBehaviour
{
    public FriendBtns FriendBtnsScript;
}
