using UnityEngine;

/// <summary>The phone: the contact whose call button the guide points at.</summary>
public class PhonePanel : MonoBehaviour
{
    public static PhonePanel Instance;
    public PhonePepole PhonePepoleScript;

    void Awake()
    {
        Instance = this;
    }
}
