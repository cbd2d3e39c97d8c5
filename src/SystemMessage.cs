using UnityEngine;

/// <summary>The dialog with title, content, sure and cancel buttons.</summary>
public class SystemMessage : MonoBehaviour
{
    public static SystemMessage Instance;
    public GameObject SystemMessageObj;

    public void Set_SureButtonName(string name)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void SetMessage(string title, string content, string cancelName, DELE_VOID sureCallFun = null, DELE_VOID cancelCallFun = null, bool isCancel = false)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }

    public void SetMessage(string title, string content, string cancelName, DELE_VOID sureCallFun, DELE_VOID cancelCallFun, DELE_VOID closeCallFun, bool isCancel, bool isClose)
    {
        throw new System.NotImplementedException("Start the game: GameMain, the host example, the game server stand-in, HTTP and dialogs");
    }
}
