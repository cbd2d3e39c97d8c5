using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings screen's prefabs: the panel ("Setting/SettingPanel", opened by the main screen's
/// SettingBtn) with its six tabs and their option panels, the avatar picker and its cell
/// ("Setting/HeaBack"), and the join-QQ-group guide ("Guide/AddQQGuild").
/// </summary>
public static partial class Prefabs
{
    static void RegisterSettings()
    {
        GameObject root = Asset("Setting/SettingPanel", "SettingPanel");
        root.AddComponent<Canvas>();
        SettingPanel panel = root.AddComponent<SettingPanel>();
        // The enter clip; the exit clip's end hands back to the main screen (SettingReturnEvent.Click).
        panel._animtaion = Anim(root, new AnimationClip("JumpOut", 0.3f, 0.3f, "JumpOver"), new AnimationClip("JumpIn", 0.3f, 0.3f, "Click"));
        root.AddComponent<SettingReturnEvent>();

        panel.SetsObj = Node(root, "Sets");
        GameObject btns = Node(panel.SetsObj, "Btns");
        SettingBtns tabs = panel.SettingBtnsScript = btns.AddComponent<SettingBtns>();
        tabs.SelectFrameTrans = Add<Image>(btns, "SelectFrame").transform;
        tabs.SelectFrameTrans.localPosition = new Vector3(0, 250, 0);
        GameObject options = Node(panel.SetsObj, "Options");

        // 账号: the avatar, and the binding offer that only a visitor sees (GetElement 0).
        GameObject account = Node(options, "AccountOption");
        Label(account, "Title", "账号");
        GameObject select = Node(account, "SelectHead");
        SettingSelectHead selectHead = panel.SettingSelectHeadScript = select.AddComponent<SettingSelectHead>();
        select.AddComponent<Button>().onClick.AddPersistentListener(selectHead, "Click");
        selectHead._animation = PressAnim(select);
        selectHead._headImg = Add<RawImage>(select, "Head");
        GameObject bind = Node(account, "Bind");
        Label(bind, "Text", "游客账号，绑定后可保存进度");
        tabs.mGetElement = btns.AddComponent<GetElement>();
        tabs.mGetElement.elements = new[] { bind };

        GameObject manage = Node(options, "ManageOption");
        Label(manage, "Title", "账号管理");
        GameObject gameBind = Node(options, "GameBindOption");
        Label(gameBind, "Title", "游戏绑定");

        GameObject music = Node(options, "MusicOption");
        Label(music, "Title", "音乐");
        Switch<SettingMUCSwitch>(music, "MusicSwitch", "背景音乐");
        Switch<SettingMUESwitch>(music, "EffectSwitch", "音效");

        GameObject info = Node(options, "InfoOption");
        Label(info, "Title", "个人信息");

        GameObject feedback = Node(options, "FeedbackOption");
        Label(feedback, "Title", "意见反馈");
        GameObject send = Node(feedback, "Send");
        SettingSMBtn sm = send.AddComponent<SettingSMBtn>();
        send.AddComponent<Button>().onClick.AddPersistentListener(sm, "Click");
        sm._animation = PressAnim(send);
        sm.m_InputField = Add<InputField>(feedback, "Input");
        panel.m_QQObj = Node(feedback, "QQ");
        Label(panel.m_QQObj, "Text", "联系开发者");

        // The tabs from the top; the account tab is current when the panel opens.
        SettingACBtn ac = Tab<SettingACBtn>(btns, "ACBtn", "账号", 250, account, true);
        Tab<SettingAUBtn>(btns, "AUBtn", "账号管理", 150, manage, false);
        Tab<SettingBDBtn>(btns, "BDBtn", "游戏绑定", 50, gameBind, false);
        Tab<SettingMUBtn>(btns, "MUBtn", "音乐", -50, music, false);
        Tab<SettingPIBtn>(btns, "PIBtn", "个人信息", -150, info, false);
        Tab<SettingPJBtn>(btns, "PJBtn", "意见反馈", -250, feedback, false);
        panel.nowOptionObj = account;

        // The avatar picker, shown over the settings by SettingSelectHead.
        GameObject heads = Node(root, "Heads", false);
        SettingHeads picker = panel.SettingHeadsScript = heads.AddComponent<SettingHeads>();
        picker.List_heads = new List<SettongHead>();
        picker.List_des = new List<string>();
        picker._desTxt = Label(heads, "Des");
        picker.headParent = Node(heads, "Content").transform;
        GameObject close = Node(heads, "Close");
        SettingCloseHeads closeHeads = close.AddComponent<SettingCloseHeads>();
        closeHeads._animation = PressAnim(close);
        closeHeads.HeadsObj = heads;

        panel.ReturnBtnObj = Node(root, "Return");
        SettingReturn ret = panel.ReturnBtnObj.AddComponent<SettingReturn>();
        panel.ReturnBtnObj.AddComponent<Button>().onClick.AddPersistentListener(ret, "Click");
        ret._animation = PressAnim(panel.ReturnBtnObj);
        ret.mSettingAUBtn = ac;

        // One avatar cell: its picture, the selected frame (off until chosen) and the lock.
        GameObject cell = Asset("Setting/HeaBack", "HeaBack");
        SettongHead head = cell.AddComponent<SettongHead>();
        cell.AddComponent<Button>().onClick.AddPersistentListener(head, "Click");
        head._animation = PressAnim(cell);
        head._headImg = Add<RawImage>(cell, "Head");
        head._selectImg = Add<Image>(cell, "Select");
        head._selectImg.sprite = (Sprite)Resources.Load("Setting/head_select", typeof(Sprite));
        head._selectImg.enabled = false;
        head._lockImg = Add<Image>(cell, "Lock");
        head._lockImg.sprite = (Sprite)Resources.Load("Setting/head_lock", typeof(Sprite));

        GameObject qq = Asset("Guide/AddQQGuild", "AddQQGuild");
        qq.AddComponent<Canvas>();
        Label(qq, "Text", "欢迎加入玩家QQ群，和开发者一起聊聊！");
        Add<Button>(qq, "Close").onClick.AddPersistentListener(qq, "SetActive", false);
    }

    /// <summary>A tab: its sprite (the highlight on the current one), its two texts, its option panel.</summary>
    static T Tab<T>(GameObject parent, string name, string label, float y, GameObject option, bool current) where T : MonoBehaviour
    {
        GameObject go = Node(parent, name);
        go.transform.localPosition = new Vector3(0, y, 0);
        T tab = go.AddComponent<T>();
        go.AddComponent<Button>().onClick.AddPersistentListener(tab, "Click");
        Image image = go.AddComponent<Image>();
        image.sprite = (Sprite)Resources.Load(current ? "Setting/tab_select" : "Setting/tab_normal", typeof(Sprite));
        Text selected = Label(go, "Select", label), plain = Label(go, "DisSelect", label);
        selected.enabled = current;
        plain.enabled = !current;
        Set(tab, "_btnImg", image);
        Set(tab, "_selectTxt", selected);
        Set(tab, "_disSelectTxt", plain);
        Set(tab, "_animation", PressAnim(go));
        Set(tab, "_optionObj", option);
        option.SetActive(current);
        return tab;
    }

    /// <summary>An inspector field of a script that the tabs and switches share by name only.</summary>
    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    /// <summary>A switch whose knob starts at the "on" end (x 100).</summary>
    static void Switch<T>(GameObject parent, string name, string label) where T : MonoBehaviour
    {
        GameObject go = Node(parent, name);
        go.AddComponent<Image>();
        Label(go, "Text", label);
        Transform knob = Add<Image>(go, "Knob").transform;
        knob.localPosition = new Vector3(100, 0, 0);
        Set(go.AddComponent<T>(), "SwitchTrans", knob);
    }
}
