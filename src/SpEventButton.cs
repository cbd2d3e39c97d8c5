using UnityEngine;

public class SpEventButton : MonoBehaviour
{
    public static SpEventButton Instance;
    public bool bHasCreateSpG;
}
