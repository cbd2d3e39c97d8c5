using UnityEngine;

/// <summary>The download panel.</summary>
public class DownLoad : MonoBehaviour
{
    public string filename;
    public bool bDownLoad;
}
