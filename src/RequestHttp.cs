using System.Collections;
using System.Collections.Generic;

/// <summary>A form post whose fields are set in data first.</summary>
public class RequestHttp
{
    public static Dictionary<string, string> data = new Dictionary<string, string>();

    public static IEnumerator Post(string url, DELE_VOID_STRING callback)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
