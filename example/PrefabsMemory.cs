using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The photos' prefabs: the memory panel ("MemoryPanel": its movie and voice buttons, the photo list
/// with its photo buttons, the large photo, the share button and the share chooser) and the download
/// panel ("Commons/DownLoad": a Canvas on the root, DownLoad below).
/// </summary>
public static partial class Prefabs
{
    static void RegisterMemory()
    {
        GameObject panel = Asset("MemoryPanel", "MemoryPanel");
        panel.AddComponent<Canvas>();
        MemoryPanel memory = panel.AddComponent<MemoryPanel>();
        // One movie and one voice of the memories, as the panel's list would hold them.
        Add<Button>(panel, "MovieBtn").onClick.AddPersistentListener(memory, "OnClickMovie", "date1_2");
        Add<Button>(panel, "VoiceBtn").onClick.AddPersistentListener(memory, "OnClickVoice", "voice1_1");

        GameObject list = Node(panel, "XieZhens");
        MemoryXieZhens xz = list.AddComponent<MemoryXieZhens>();
        memory.MemoryXieZhensScript = xz;
        xz.XieZhenNames = new[] { "xz1_1", "xz1_2", "xz1_3" };
        for (int i = 0; i < xz.XieZhenNames.Length; i++)
            Add<Button>(list, "XZ" + i).onClick.AddPersistentListener(xz, "ChooseXieZhen", i);
        xz._bigImg = Add<RawImage>(list, "BigImg");
        ClickButton(list, "ShareBtn", xz, "OpenShare");

        // The share chooser: hidden until the share button pops it up.
        GameObject chooser = Node(list, "ShareType", false);
        xz.ShareTypeCtScript = chooser.AddComponent<ShareTypeCt>();
        GameObject back = Node(chooser, "Panel");
        xz.ShareTypeCtScript.PanelTrans = back.transform;
        FBShareBtn fb = Add<FBShareBtn>(back, "FBShareBtn");
        fb._animation = PressAnim(fb.gameObject);
        XZShareBtn xzShare = Add<XZShareBtn>(back, "XZShareBtn");
        xzShare._animation = PressAnim(xzShare.gameObject);
        CancelShare cancel = Add<CancelShare>(back, "CancelShare");
        cancel._animation = PressAnim(cancel.gameObject);
        cancel.FahterObj = chooser;

        GameObject download = Asset("Commons/DownLoad", "DownLoad");
        download.AddComponent<Canvas>();
        DownLoad progress = Add<DownLoad>(download, "Back");
        progress.ProgressTxt = Label(progress.gameObject, "Progress");
    }
}
