/*
 * Holds one contact's call button, the one the guide points at.
 */
using UnityEngine;

public class PhonePepole : MonoBehaviour
{
    public Transform CallBtnTrans;
}
