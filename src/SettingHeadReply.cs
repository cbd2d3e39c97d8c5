using ProtoMain;
using Protocol;
using ProtocolBuffer;

/// <summary>
/// The set-head reply (3/15) to the avatar a SettongHead sent: the role takes the avatar, the
/// picker's selection moves from LastSH to NowSH, the settings show the new avatar, and another
/// change may be sent.
/// </summary>
public static class SettingHeadReply
{
    public static void Register()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnSetHead, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SetHead);
    }

    static void OnSetHead(byte[] buffer)
    {
        STC_SetHead reply = new STC_SetHead();
        Serializer.Deserialize(reply, buffer, 4);
        SettingPanel panel = SettingPanel.Instance;
        if (reply.result != 0)
        {
            LogManager.LogError("修改头像失败 result:", reply.result);
        }
        else
        {
            GameMain.m_RoleData.BinaryData.Head = reply.id;
            if (panel != null)
            {
                SettingHeads heads = panel.SettingHeadsScript;
                if (heads.LastSH != null)
                    heads.LastSH.DisSelect();
                if (heads.NowSH != null)
                    heads.NowSH.Select();
                panel.SettingSelectHeadScript.SetHead();
            }
        }
        if (panel != null)
            panel.bIsSendHead = false;
    }
}
