using System.Collections.Generic;
using ProtoLogin;
using UnityEngine;

/// <summary>The start class on GameMainCamera, and the role's data.</summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public Camera m_MainCamera;
    /// <summary>Set once the main screen is up: its buttons (the shop) answer only then.</summary>
    public bool MainLock;
    public static RoleData m_RoleData = new RoleData();
    public static List<GirlInfo> m_GirlInfo = new List<GirlInfo>();
    public static GirlBinaryData m_GirlBinaryData = new GirlBinaryData();
    public static string m_uid = string.Empty;
    /// <summary>The main screen ("Canvas" panel with MainBtnsCtr), loaded once the role has arrived.</summary>
    private GameObject m_MainUI;

    void Awake()
    {
        Instance = this;
        if (m_MainCamera == null)
            m_MainCamera = GetComponent<Camera>();
    }

    void Start()
    {
        // 登录界面
        UIResourceLoadMgr.LoadUIPanelBeforehand("LoginCamera", "LoginCamera");
    }

    void Update()
    {
        // 返回键: the channel's exit
        if (Input.GetKeyDown(KeyCode.Escape))
            ChannelMgr.Instance.ExitGame();
    }

    /// <summary>
    /// 进入主界面: called by the login reply once the role has arrived. Leaves the login screen
    /// and shows the main screen.
    /// </summary>
    public void EnterMain()
    {
        // The login screen goes: the reconnect paths look for LoginMain to know where they are.
        LoginMain login = FindObjectOfType<LoginMain>();
        if (login != null)
            Destroy(login.gameObject);
        // A fresh main screen: the login screen comes up only once LoadLogin has destroyed every
        // panel, and a main screen destroyed this frame is not null until the frame ends.
        UIResourceLoadMgr.LoadUIPanel("Canvas", (o, args) =>
        {
            m_MainUI = o as GameObject;
            if (m_MainUI != null)
                m_MainUI.transform.SetParent(transform, false);
        });
        ShowUI();
        MainLock = true;
        // 新手引导: the main guide (StepFunc0-87) goes on from the role's saved step; 210 is done.
        Commons.Instance.byGuideStep = m_RoleData.BinaryData.Newbie;
        Commons.Instance.shGuideCount = 88;
        if (Commons.Instance.byGuideStep < 210)
            Commons.Instance.CreateGuide();
    }

    public void ShowUI()
    {
        if (m_MainUI != null)
            m_MainUI.SetActive(true);
    }

    public void HideUI()
    {
        if (m_MainUI != null)
            m_MainUI.SetActive(false);
    }
}
