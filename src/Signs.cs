using UnityEngine;

/// <summary>The sign-in calendar's day cells.</summary>
public class Signs : MonoBehaviour
{
    public Sign[] arr_signs;
}
