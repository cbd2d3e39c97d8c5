using UnityEngine;

/// <summary>The places of a date: the first page of places, whose buttons the guide points at.</summary>
public class PhonePlaceMainPanel : MonoBehaviour
{
    public static PhonePlaceMainPanel Instance;
    public PhonePlacePanel PPP1;

    void Awake()
    {
        Instance = this;
    }
}
