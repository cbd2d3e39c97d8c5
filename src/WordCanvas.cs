using UnityEngine;

public class WordCanvas : MonoBehaviour
{
    public static WordCanvas Instance;
}
