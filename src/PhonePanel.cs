using UnityEngine;

public class PhonePanel : MonoBehaviour
{
    public static PhonePanel Instance;
    public PhonePepole PhonePepoleScript;
}
