// The newbie guide's prefabs: the guide canvas ("Guide/GuideCanvas") with every reference
// GuideCanvas binds, the calendar ("Calendar/CalendarPanel"), and placeholders of the screens the
// guide's steps point at (girl selection, missions, micro chat, friend circle, phone, date places,
// work), each with the objects under the paths the steps find and buttons that report to the guide
// as those screens would (GuideStandIn). Sprites are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Prefabs
{
    static void RegisterGuide()
    {
        GameObject root = Asset("Guide/GuideCanvas", "GuideCanvas");
        GuideCanvas guide = root.AddComponent<GuideCanvas>();
        guide.TheCanvas = root.AddComponent<Canvas>();
        guide.BackMaskImg = Add<Image>(root, "BackMask");
        guide.NextMaskObj = ClickButton(root, "NextMask", guide, "NextStep").gameObject;
        guide.NextMaskObj.AddComponent<Image>();
        guide.NextMaskObj.SetActive(false);
        guide.GuideTipFrameAniScript = HiddenImage(Add<Image>(root, "TipFrame")).gameObject.AddComponent<GuideTipFrameAni>();
        guide.TipFingerImg = HiddenImage(Add<Image>(root, "TipFinger"));
        guide.ScrollTipImg = HiddenImage(Add<Image>(root, "ScrollTip"));
        guide.GCFScript = HiddenImage(Add<Image>(root, "ClickFinger")).gameObject.AddComponent<GuideClickFinger>();
        guide.BackFrameObj = Node(root, "BackFrame", false);
        guide.ContBackImg = Add<Image>(guide.BackFrameObj, "ContBack");
        guide.FriendHeadImg = Add<Image>(guide.BackFrameObj, "FriendHead");
        guide.ContentTxt = Label(guide.BackFrameObj, "Content");
        // The hint particles put beside a button (a prefab of its own).
        guide.TiShiParObj = Asset("Guide/TiShiPar", "TiShiPar");
        guide.TiShiParObj.AddComponent<ParticleSystem>();

        GameObject girls = Asset("GirlsCanvas", "GirlsCanvas");
        GuideStandIn.Add(NodePath(girls, "Bottom/Missions/ViewPoint/Content/Girl(Clone)"), "1-3");
        GuideStandIn.Add(NodePath(girls, "Center/StartGame/StartGameBtn"), "3-5").Close = girls;

        // Mission(Clone)/Btns: start the mission (9), finish it now with gems (11), take the reward (16).
        GameObject missions = Asset("MissionCanvas", "MissionCanvas");
        GuideStandIn btns = GuideButton(NodePath(missions, "Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)"), "Btns", "9-11 11-12:13-15 16-18");
        btns.PanelOpen = true;
        btns.Dialog = "花费宝石立即完成任务?";
        GuideStandIn back = GuideButton(NodePath(missions, "Bottom/BottomBar/Bar"), "ReturnBtn", "18-20:21-23");
        back.Close = missions;
        back.Dialog = "新的一天开始了。";

        GameObject chat = Asset("MicroChat", "MicroChatTwo");
        MicroChatTwoPanel chatPanel = chat.AddComponent<MicroChatTwoPanel>();
        chatPanel.MesFrameScript = GuideButton(chat, "MesFrame", "26-28 28-29").transform;
        chatPanel.SendRecivBtnScript = GuideButton(chat, "SendRecivBtn", "29-30 34-35").transform;
        GuideButton(chat, "ReturnBtn", "36-37").Close = chat;

        GameObject circle = Asset("FriendCircleCanvas", "FriendCircleCanvas");
        FriendCircle friends = Node(circle, "FriendCircle").AddComponent<FriendCircle>();
        friends.FriendMessagesScript = Node(Node(friends.gameObject, "Top"), "Messages").AddComponent<FriendMessages>();
        FriendMessage message = NodePath(friends.FriendMessagesScript.gameObject, "Mask/Content/Message(Clone)").AddComponent<FriendMessage>();
        friends.FriendMessagesScript.List_FriendMes.Add(message);
        message.FriendBtnsScript = Node(message.gameObject, "Btns").AddComponent<FriendBtns>();
        message.FriendBtnsScript.WordBtnObj = GuideButton(message.FriendBtnsScript.gameObject, "WordBtn", "43-44").gameObject;
        GuideButton(message.FriendBtnsScript.gameObject, "DiscussBtn", "44-45");
        friends.PYesndMes = GuideButton(friends.gameObject, "SendBtn", "45-46").gameObject;
        GuideButton(friends.gameObject, "ReturnBtn", "48-49").Close = circle;

        GameObject phone = Asset("PhonePanel", "PhonePanel");
        PhonePanel phonePanel = phone.AddComponent<PhonePanel>();
        phonePanel.PhonePepoleScript = Node(phone, "Pepole").AddComponent<PhonePepole>();
        GuideStandIn call = GuideButton(phonePanel.PhonePepoleScript.gameObject, "CallBtn", "54-56");
        phonePanel.PhonePepoleScript.CallBtnTrans = call.transform;
        call.Close = phone;
        call.Open = "PhonePlace";

        GameObject places = Asset("PhonePlace", "PhonePlaceMainPanel");
        PhonePlaceMainPanel placePanel = places.AddComponent<PhonePlaceMainPanel>();
        placePanel.PPP1 = Node(places, "PPP1").AddComponent<PhonePlacePanel>();
        PhonePlace place = Node(placePanel.PPP1.gameObject, "Place").AddComponent<PhonePlace>();
        placePanel.PPP1.List_PP.Add(place);
        place.NextBtnTrans = GuideButton(place.gameObject, "NextBtn", "56-57").transform;
        // The garden downstairs: the date is had at once.
        GuideButton(placePanel.PPP1.gameObject, "Garden", "57-59").Close = places;

        GameObject work = Asset("WorkPanel", "WorkPanel");
        WorkPanel workPanel = work.AddComponent<WorkPanel>();
        workPanel.WorkMissionsScript = Node(work, "Missions").AddComponent<WorkMissions>();
        WorkMission job = Node(workPanel.WorkMissionsScript.gameObject, "Mission").AddComponent<WorkMission>();
        workPanel.WorkMissionsScript.List_WMS.Add(job);
        job._WMBScript = Node(job.gameObject, "Btns").AddComponent<WorkMissionBtn>();
        Node(job._WMBScript.gameObject, "guideCont");
        // Start the work (65), finish it now with gems (66), take the pay (70).
        GuideStandIn start = GuideStandIn.Add(Add<Button>(job._WMBScript.gameObject, "StartWorkBtn").gameObject, "65-66 66-67:68-69 70-71");
        job._WMBScript.StartWorkBtn = start.gameObject;
        start.PanelOpen = true;
        start.Dialog = "花费宝石立即完成打工?";
        GuideStandIn workBack = GuideButton(work, "ReturnBtn", "71-73");
        workPanel.GuideRturnTrans = workBack.transform;
        workBack.Close = work;

        GameObject calendar = Asset("Calendar/CalendarPanel", "CalendarPanel");
        CalendarPanel panel = calendar.AddComponent<CalendarPanel>();
        // JumpOut brings the panel in, JumpIn takes it out and ends in Click.
        panel._animation = Anim(calendar, new AnimationClip("JumpOut", 0.3f, 0.3f, "JumpOver"), new AnimationClip("JumpIn", 0.3f, 0.3f, "Click"));
        panel._monthText = Label(calendar, "Month", "月");
        panel._describeText = Label(calendar, "Describe");
        panel.CalendarNumbersScript = Node(calendar, "Numbers").AddComponent<CalendarNumbers>();
        Button ret = ClickButton(calendar, "Return", null, null);
        panel.ReturnTrans = ret.transform;
        CalendarReturn calendarReturn = ret.gameObject.AddComponent<CalendarReturn>();
        ret.onClick.AddPersistentListener(calendarReturn, "Click");
        calendarReturn._animation = Anim(ret.gameObject, new AnimationClip("Press", 0), new AnimationClip("Normal", 0));
    }

    static Image HiddenImage(Image image)
    {
        image.gameObject.SetActive(false);
        return image;
    }

    /// <summary>The object at a '/' path under parent, made as needed.</summary>
    static GameObject NodePath(GameObject parent, string path)
    {
        foreach (string name in path.Split('/'))
            parent = parent.transform.Find(name) != null ? parent.transform.Find(name).gameObject : Node(parent, name);
        return parent;
    }

    /// <summary>A button with the "guideCont" child the guide frames, reporting the steps given.</summary>
    static GuideStandIn GuideButton(GameObject parent, string name, string steps)
    {
        Button b = Add<Button>(parent, name);
        Node(b.gameObject, "guideCont");
        return GuideStandIn.Add(b.gameObject, steps);
    }
}

/// <summary>
/// A placeholder button of a screen that the guide points at and that is not in the game's scripts
/// here. A tap at the first step of one of its groups reports each step of the group to the guide,
/// as that screen does when it opens, changes or closes: "9-11" saves a checkpoint step
/// (JugmentSaveStep) and calls NextStep at 9 and at 10. "11-12:13-15" then shows the system dialog
/// (Dialog), whose Sure reports 13-15. The tap first opens the panel Open (under GameMainCamera, as
/// the main screen opens its panels); with PanelOpen it tells the guide that the screen has
/// refreshed (bPanelIsOpen); last it closes Close.
/// </summary>
public class GuideStandIn : MonoBehaviour, IPointerClickHandler
{
    public string Steps = string.Empty;
    public string Dialog;
    public string Open;
    public GameObject Close;
    public bool PanelOpen;

    public static GuideStandIn Add(GameObject go, string steps, string open = null)
    {
        GuideStandIn s = go.AddComponent<GuideStandIn>();
        s.Steps = steps;
        s.Open = open;
        return s;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(Open))
            UIResourceLoadMgr.LoadUIPanel(Open, (o, a) => ((GameObject)o).transform.SetParent(GameMain.Instance.transform, false));
        GuideCanvas guide = Commons.Instance.GuideCanvasScript;
        string group = guide == null ? null : Steps.Split(' ').FirstOrDefault(g => g.Split('-')[0] == Commons.Instance.byGuideStep.ToString());
        if (group != null)
        {
            string[] parts = group.Split(':');
            Report(parts[0]);
            if (parts.Length > 1)
                SystemMessage.Instance.SetMessage("提示", Dialog, string.Empty, () => Report(parts[1]));
            if (PanelOpen)
                guide.bPanelIsOpen = true;
        }
        if (Close != null)
            Destroy(Close);
    }

    static void Report(string range)
    {
        string[] ends = range.Split('-');
        for (int step = int.Parse(ends[0]); step < int.Parse(ends[1]) && Commons.Instance.byGuideStep == step; step++)
        {
            Commons.Instance.GuideCanvasScript.JugmentSaveStep();
            Commons.Instance.GuideCanvasScript.NextStep();
        }
    }
}
