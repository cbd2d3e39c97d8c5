using UnityEngine;

public class PhonePlaceMainPanel : MonoBehaviour
{
    public static PhonePlaceMainPanel Instance;
    public PhonePlacePanel PPP1;
}
