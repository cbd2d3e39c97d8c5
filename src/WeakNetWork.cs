/*
 * Watches the live socket with a heartbeat and drives reconnection when it fails. StartHeartBeat
 * hooks DoUpdate into a per-frame update, which checks reachability every second, sends a
 * heartbeat every ten seconds and averages the measured reply delays every thirty. Too many missed
 * replies, losing the network or a 10002 message ends the heartbeat and offers the reconnect
 * dialog, unless the login screen is present. TryReconnectServer connects again and listens for
 * messages 10000 and 10001. A failure retries after two seconds, up to three times; a success
 * restarts the heartbeat and resends a login packet built from the stored uid and ticket.
 */
using System.Collections;
using System.Collections.Generic;
using ProtocolBuffer;
using UnityEngine;
using Utility;

public class WeakNetWork
{
    public delegate void OnLagTimeUpdate(int lag);

    private static WeakNetWork _instance = null;
    public static WeakNetWork instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WeakNetWork();
            }
            return _instance;
        }
    }
    private int _heartCount;
    private int _heartLimit;
    private float _heartTimer;
    private int _connectCounts;
    private long _heartSendTime;
    private float _lagTimer;   // because HeartBeatTimer == 10s, _lagTimer must > _heartTimer, so can't become a member of it
    private int _averageLag;
    private float _netSearchTimer;
    private bool bHeartBeating;
    private readonly long dateTimeBegin = new System.DateTime(1970, 1, 1).Ticks;
    private Queue<int> _lagQueue;
    private OnLagTimeUpdate _onLagTimeUpdate;
    private NetworkReachability _networkFlag;
    private WeakNetWork()
    {
        // 10002 is posted by NetLinkerManager when ClientNetwork reports the connection closed.
        MessageCenter.Instance.AddParseMessageCallback(10002, OnLogOut);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(OnGetHeartBeatMessage, 2, 13);
        _lagQueue = new Queue<int>();
    }
    private void OnLogOut(object buffer)
    {
        Commons.Instance.StopRecCanvas();
        EndHeartBeat();
        if (GameObject.FindObjectOfType<LoginMain>() == null)
        {
            NetSystem.Instance.OpenSystem("与服务器连接中断，是否重新连接？", "重新连接", "返回登录", TryReconnectServer, LoadLogin);
        }
        LogManager.Log("OnLogOut");
    }
    public int GetAverageLagTime()
    {
        return _averageLag;
    }
    public void StartHeartBeat()
    {
        // The flag stops a second start from subscribing DoUpdate twice.
        if (!bHeartBeating)
        {
            Init();
            MonoBehaviourForSCO.DoUpdate += DoUpdate;
        }
    }
    public void EndHeartBeat()
    {
        Utility.Singleton<ClientNetwork>.Instance.DisConnect();
        // Disconnects before unhooking the update, and clears the flag so a later StartHeartBeat
        // runs Init again.
        MonoBehaviourForSCO.DoUpdate -= DoUpdate;
        bHeartBeating = false;
    }
    public void AddOnLagTimeUpdateDelegate(OnLagTimeUpdate callback)
    {
        _onLagTimeUpdate += callback;
    }

    private void Init()
    {
        _heartCount = 0;
        _heartTimer = 0.0f;
        _netSearchTimer = 0.0f;
        _lagTimer = 0.0f;
        _connectCounts = 3;
        _heartLimit = 3;
        bHeartBeating = true;
        // Init clears the lag listeners, so AddOnLagTimeUpdateDelegate must be called after
        // StartHeartBeat for a callback to be kept.
        _onLagTimeUpdate = null;
        _lagQueue.Clear();
        _networkFlag = Application.internetReachability;
    }

    private void DoUpdate()
    {
        _heartTimer += Time.deltaTime;
        _lagTimer += Time.deltaTime;
        _netSearchTimer += Time.deltaTime;

        if (_netSearchTimer >= 1)
        {
            _netSearchTimer = 0;
            CheckNetwork();
        }
        // With no replies, the count reaches 1 at 10 s and 2 at 20 s, sending a heartbeat each
        // time, and 3 at 30 s, which ends the heartbeat; any reply resets it to 0.
        if (_heartTimer >= 10)
        {
            _heartTimer = 0;
            _heartCount++;
            if (_heartCount >= _heartLimit)
            {
                Debug.Log("------心跳包超时");
                HeartBeatTimeOut();
                // Returning skips the lag update for this frame, since the heartbeat has just been
                // stopped.
                return;
            }
            else
            {
                SendHeartBeatMessage();
            }
        }
        if (_lagTimer > 30.0f)
        {
            _lagTimer = 0.0f;
            UpdateLagTime();
        }
    }
    private void UpdateLagTime()
    {
        if (_lagQueue.Count == 0)
        {
            return;
        }
        float tempLagTime = 0.0f;
        int totalCount = _lagQueue.Count;
        // Every sample is dequeued, so each average covers only the replies since the last update.
        for (int i = _lagQueue.Count; i > 0; i--)
        {
            tempLagTime += _lagQueue.Dequeue();
        }
        // The cast applies before the division, so this is integer division: samples 120, 95 and
        // 101 sum to 316 and average 105.
        _averageLag = (int)tempLagTime / totalCount;
        if (_onLagTimeUpdate != null)
        {
            _onLagTimeUpdate(_averageLag);
        }
    }

    private void CheckNetwork()
    {
        NetworkReachability internetState = Application.internetReachability;
        // Losing the network ends the heartbeat, which also unhooks this check until a reconnect
        // starts it again.
        if (internetState == NetworkReachability.NotReachable)
        {
            EndHeartBeat();
            if (GameObject.FindObjectOfType<LoginMain>() == null)
            {
                NetSystem.Instance.OpenSystem("与服务器连接中断，是否重新连接？", "重新连接", "返回登录", TryReconnectServer, LoadLogin);
            }
            LogManager.Log("NotReachable");
        }
        else if (_networkFlag != internetState)
        {
            // Only a change onto mobile data triggers an automatic reconnect; a change onto
            // another reachable network keeps the current socket.
            if (internetState == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                EndHeartBeat();
                TryReconnectServer();
            }
        }
        _networkFlag = internetState;
    }

    void LoadLogin()
    {
        // This overload matches the callback type the reconnect dialog takes.
        LoadLogin(null);
    }

    public void  LoadLogin(DELE_VOID mCallFun=null)
    {
        // Nothing is torn down when the login screen already exists, so a call while it is up does
        // nothing.
        if( GameObject.FindObjectOfType< LoginMain >() == null )
        {
            WeakNetWork.instance.EndHeartBeat();
            UIResourceLoadMgr.DestroyAllUIPanel();
            UIResourceLoadMgr.LoadUIPanelBeforehand("LoginCamera", "LoginCamera");
            if (Commons.Instance.ReconnectScript != null )
            {
                GameObject.Destroy(Commons.Instance.ReconnectScript.gameObject);
            }
            if( SystemMessage.Instance.SystemMessageObj.activeSelf == true )
            {
                SystemMessage.Instance.SystemMessageObj.SetActive(false);
            }
            if (Commons.Instance.GuideCanvasScript != null )
            {
                GameObject.Destroy(Commons.Instance.GuideCanvasScript.gameObject);
            }
            GameMain.m_GirlInfo.Clear();
            if (DownLoadManager.Instance != null && DownLoadManager.Instance.gameObject != null)
            {
                DownLoadManager.Instance.StopAllDownLoad();
            }
            UIResourceLoadMgr.GetUIPanel("LoginCamera", (UnityEngine.Object o, object[] args) =>{
                GameObject LoginCameraobj = o as GameObject;
                var loginMain = LoginCameraobj.GetComponent<LoginMain>();
                // The optional callback is handed to the new login screen once its panel has
                // loaded.
                loginMain.mLoadCallFun = mCallFun;
            });
        }
    }

    private void SendHeartBeatMessage()
    {
        // Only the latest send time is kept, so a reply is measured against the most recent
        // heartbeat.
        _heartSendTime = System.DateTime.Now.Ticks;
        ProtoLogin.CTS_Heartbeat packet = new ProtoLogin.CTS_Heartbeat();
        Singleton<ClientNetwork>.Instance.Send(packet, 2, 0, false);
    }
    private void OnGetHeartBeatMessage(byte[] buffer)
    {
        // Any reply resets the missed-beat count, which keeps DoUpdate from reaching the timeout.
        _heartCount = 0;
        // The reply's delay after its heartbeat, in milliseconds, is one lag sample.
        _lagQueue.Enqueue((int)((System.DateTime.Now.Ticks - _heartSendTime) / 10000));
    }

    private void HeartBeatTimeOut()
    {
        Commons.Instance.StopRecCanvas();
        EndHeartBeat();
        if (GameObject.FindObjectOfType<LoginMain>() == null)
        {
            NetSystem.Instance.OpenSystem("与服务器连接中断，是否重新连接？", "重新连接", "返回登录", TryReconnectServer, LoadLogin);
        }
    }
    private void TryReconnectServer()
    {
        if (GameObject.FindObjectOfType<LoginMain>() == null)
        {
            Commons.Instance.CreateRecCanvas();
            ServerRes.Instance.AlowType = 2;
            Singleton<ClientNetwork>.Instance.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport);
            // Sets the retry budget: one attempt now plus up to three retries.
            _connectCounts = 3;
            MessageCenter.Instance.AddParseMessageCallback(10000, OnConncetSucCallBack);
            MessageCenter.Instance.AddParseMessageCallback(10001, OnConnectFileCallBack);
        }
    }
    private void OnConncetSucCallBack(object data)
    {
        StartHeartBeat();
        // Both handlers are dropped so a later connect event does not rerun this login or the
        // retry logic.
        MessageCenter.Instance.ReleaseParseMessageCallback(10000);
        MessageCenter.Instance.ReleaseParseMessageCallback(10001);
        if (null != WordCanvas.Instance)
        {
            WordCanvas.Instance.gameObject.SetActive(true);
        }
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.SocketConnectSuccess, OnSocketConnectSuccess);
        // Removing before adding keeps a single registration even if this runs more than once.
        Singleton<EventManager>.Instance.AddEventListener(EventID.SocketConnectSuccess, OnSocketConnectSuccess);
        ProtoLogin.CTS_Login Packet = new ProtoLogin.CTS_Login();
        
        Packet.mode = 1;
        Packet.channel = string.Empty;
        Packet.channel_uid = string.Empty;
        // The uid and ticket are stored in PlayerPrefs as ints and cast to uint; a missing key
        // reads as 0.
        Packet.uid = (uint)PlayerPrefs.GetInt("uid");
        Packet.ticket = (uint)PlayerPrefs.GetInt("ticket");
        Packet.version = CurrentBundleVersion.Bundle;
        Packet.password = string.Empty;
        Singleton<ClientNetwork>.Instance.Send(Packet, 2, 1, false);
    }

    private void OnSocketConnectSuccess(object[] obj)
    {
        Debug.Log("-----真正重连成功");
        // The listener removes itself, so it runs once per reconnect.
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.SocketConnectSuccess, OnSocketConnectSuccess);
        Commons.Instance.ConnectSuccess();
        NetLinkerManager.Http_Get_Bytes_Sign("mails/props/send",null,null,0,false);
    }

    private void OnConnectFileCallBack(object data)
    {
        // Post-decrement: starting from 3, failures see 3, 2 and 1 and retry; the fourth failure
        // sees 0 and gives up with a dialog.
        if (_connectCounts-- > 0)
        {
            LogManager.Log("重连服务器,_connectCounts =", _connectCounts);
            MonoBehaviourForSCO.GetInstance().StartCoroutine(ReconnectServer());
        }
        else
        {
            if (GameObject.FindObjectOfType<LoginMain>() == null)
            {
                NetSystem.Instance.OpenSystem("重连失败，返回登录界面！", "确认", string.Empty, LoadLogin, null, false);
            }
            Commons.Instance.StopRecCanvas();
            MessageCenter.Instance.ReleaseParseMessageCallback(10000);
            MessageCenter.Instance.ReleaseParseMessageCallback(10001);
        }
    }
    private IEnumerator ReconnectServer()
    {
        // Each retry waits two seconds before connecting again.
        yield return new WaitForSeconds(2);
        Singleton<ClientNetwork>.Instance.Connect(CurrentBundleVersion.serverip, CurrentBundleVersion.serverport);
    }
}
