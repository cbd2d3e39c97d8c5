/*
 * Holds a date place's next button, for the guide to point at.
 */
using UnityEngine;

public class PhonePlace : MonoBehaviour
{
    public Transform NextBtnTrans;
}
