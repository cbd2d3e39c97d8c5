/*
 * Holds one page of places; the list starts empty, never null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhonePlacePanel : MonoBehaviour
{
    public List<PhonePlace> List_PP = new List<PhonePlace>();
}
