using UnityEngine;

/// <summary>Keeps the game's shared services and runs coroutines for plain classes.</summary>
public class ManagerScript : MonoBehaviour
{
    public static ManagerScript Instance;
    public ClientNetwork m_ClientNetwork;
    public string AssetsPath;
}
