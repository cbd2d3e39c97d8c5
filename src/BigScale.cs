using UnityEngine;

/// <summary>A short pulse of the transform's scale.</summary>
public class BigScale : MonoBehaviour
{
    public void StartBig()
    {
        throw new System.NotImplementedException("Effects and animations: reward droplets, sprite animation, button frames, grey");
    }
}
