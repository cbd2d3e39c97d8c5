using UnityEngine;

/// <summary>HTTP requests to the game's web servers.</summary>
public class HttpManager
{
    public static HttpManager GetInstance()
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void Http_Get_Bytes(string url, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount, bool isEffect)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void Http_Post_Bytes(string url, WWWForm form, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount, bool isEffect)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
