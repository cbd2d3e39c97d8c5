using UnityEngine;
using UnityEngine.UI;

/// <summary>The photo list of the memory panel.</summary>
public class MemoryXieZhens : MonoBehaviour
{
    public ShareTypeCt ShareTypeCtScript;
    public int iWitchXZ;
    public bool bIsInShare;
    public string m_ChoicePath;
    public RawImage _bigImg;
}
