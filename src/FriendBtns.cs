/*
 * Holds the WordBtnObj of one FriendMessage, assigned in the scene.
 */
using UnityEngine;

public class FriendBtns : MonoBehaviour
{
    public GameObject WordBtnObj;
}
