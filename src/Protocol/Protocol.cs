/// <summary>Main (scene) and sub command numbers of the game server's messages.</summary>
namespace Protocol
{
    public enum eSceneID
    {
        Login_Scene = 2,
        Common_Scene = 3,
    }

    public enum eProtLocalCmd
    {
        eProtLocalCmd_DownLoadPath = 14,
        eProtLocalCmd_SetHead = 15,
        eProtLocalCmd_SaveNewbie = 16,
    }
}
