using UnityEngine;

public enum eButtons
{
    botton,
    botton02,
    bottonno,
    buy,
    close,
}

/// <summary>Background music, button sounds and guide voices.</summary>
public class MainAudioSources : MonoBehaviour
{
    public static MainAudioSources Instance;

    public void PlayEffectSound(eButtons button)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void PlayGuildSound(int index)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void OpenBackMusic()
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void OpenEffectMusic()
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
