using UnityEngine;

/// <summary>The main screen's settings button.</summary>
public class SettingBtn : MonoBehaviour
{
    /// <summary>3 opens the settings on the game-binding tab.</summary>
    public static int indexState;
}
