using UnityEngine;

/// <summary>The memory (photo album) panel.</summary>
public class MemoryPanel : MonoBehaviour
{
    public static MemoryPanel Instance;
    public MemoryXieZhens MemoryXieZhensScript;
}
