using UnityEngine;

/// <summary>The main screen's world canvas; shown again when the socket reconnects.</summary>
public class WordCanvas : MonoBehaviour
{
    public static WordCanvas Instance;

    void Awake()
    {
        Instance = this;
    }
}
