/*
 * Runs the socket connection state and hands received messages to script functions. NetStatus
 * lists the integer states, and RecvMsg is a pooled message packet. NetworkManager keeps one
 * socket client and queues messages from AddEvent under a lock. Each Update first acts on the
 * status (dropping the socket for login, starting a reconnect, or returning to OK), then passes
 * each queued message to the script function DoMsg through ILParams. SendConnect retries every
 * five seconds through a coroutine; while reconnecting, it gives up after three attempts and calls
 * DoReturnLogin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Selrevio;
using System;
using System.Net;
using System.Net.NetworkInformation;

public class NetStatus
{
    public const int None = 0;
    public const int OK = 1;
    public const int OnConnect = 2;
    public const int OnReconnect = 3;
    public const int WaitReconnect = 4;
    public const int StopReconnect = 5;
    public const int WaitToLogin = 6;
}

//消息包
public class RecvMsg : Gm_Pool_O
{
    public int ID;
    public int Ln;
    public int Tp;   //接收消息标识用 默认为0 如果是注册事件的是1
    public byte[] m_Bts;
    public string Data;  //test data
    public NetResponse m_Data = null;
    /// <summary>
    /// Resets each of its own fields, so a pooled packet carries nothing from its last message.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
        ID = 0;
        Ln = 0;
        Tp = 0;
        m_Bts = null;
        Data = "";
        m_Data = null;
    }
}

public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last NetworkManager to wake becomes the shared instance.
    /// </summary>
    public static NetworkManager instance;
    private Gm_SocketClient _socket;
    /// <summary>
    /// _lockObject guards m_RecvMsgList between AddEvent and the drain in Update.
    /// </summary>
    private static readonly object _lockObject = new object();
    private static readonly object _lockObject2 = new object();
    private List<RecvMsg> m_RecvMsgList = new List<RecvMsg>();
    /// <summary>
    /// 当前状态 Net_OK  NetStatus
    /// </summary>
    [HideInInspector] public int netStatus = NetStatus.None;

    /// <summary>
    /// Incremented before each sent message and passed with it; sid goes out unchanged with every
    /// message.
    /// </summary>
    public int cid { set; get; }

    public int sid { set; get; }

    private int m_ReconnectNum = 0;  //重连机制

    public string IPAddress { get => ipAddress; }
    private string ipAddress = "";

    private float checkInterval = 10f;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Creates and initialises a socket client and records the current IPv4 address; SendConnect
    /// later replaces this client with a new one.
    /// </summary>
    public void Init()
    {
        _socket = new Gm_SocketClient();
        _socket.Init();

        CheckIP();
    }
    /// <summary>
    /// Queues a message for the next Update; the lock lets this be called from a thread other than
    /// Unity's main one.
    /// </summary>
    public void AddEvent(RecvMsg msg)
    {
        lock (_lockObject)
        {
            m_RecvMsgList.Add(msg);
        }
    }



    /// <summary>
    /// Holds -999 until the first pause callback, then 0 or -1.
    /// </summary>
    private int _isforntBack = -999;

    private void Update()
    {
        // Status checks run before message handling each frame. Each branch stops all coroutines,
        // which also ends the 5-second ConnectTimeOut retry.
        if (netStatus == NetStatus.WaitToLogin)
        {
            base.StopAllCoroutines();
            if (_socket != null) _socket.Close();
            _socket = null;
            netStatus = NetStatus.None;
        }
        if (netStatus == NetStatus.WaitReconnect)
        {
            base.StopAllCoroutines();
            if (_socket != null) _socket.Close();
            _socket = null;
            ReConnect();
        }
        // After a reconnect ends, the status goes back to OK and the local address is checked
        // again.
        if (netStatus == NetStatus.StopReconnect)
        {
            base.StopAllCoroutines();
            netStatus = NetStatus.OK;
            CheckIP();
        }
        //处理消息   Update中执行
        lock (_lockObject)
        {
            // Each message becomes the only entry in ILParams.ms_SysParamList for DoMsg. The
            // finally block empties the list even when a handler throws, so messages after the
            // failing one are dropped, and the exception is logged and rethrown.
            try
            {
                for (int i = 0; i < m_RecvMsgList.Count; i++)
                {
                    var e = m_RecvMsgList[i];
                    e.Tp = 0;        //接收消息标识用 默认为0 如果是注册事件的是1
                    ILParams.Clear();
                    ILParams.ms_SysParamList.Add(e);
                    ILCodeHelper.Get().DoFunc("DoMsg");
                }
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
                throw e;
            }
            finally
            {
                m_RecvMsgList.Clear();
            }
        }

    }

    //系统消息窗口 or onfocuson
    private void OnApplicationPause(bool focus)
    {
        // Unity passes true when the app is paused and false when it resumes. These become 0 and
        // -1 and are passed to the script function OnFocusOn.
        if (focus)
        {
            _isforntBack = 0;
        }
        else _isforntBack = -1;
        ILParams.Clear();
        ILParams.ms_SysParamList.Add(_isforntBack);
        ILCodeHelper.Get().DoFunc("OnFocusOn");
    }

    /// <summary>
    /// Each call closes the old socket and connects a fresh one. While reconnecting, calls 1 to 3
    /// connect and the fourth resets the count, sets WaitToLogin and calls DoReturnLogin. Otherwise
    /// the status becomes OnConnect with the count at 0.
    /// </summary>
    public void SendConnect(string host, int port)
    {
        if (_socket != null) _socket.Close();
        _socket = new Gm_SocketClient();
        _socket.Init();

        if (netStatus == NetStatus.OnReconnect)
        {
            m_ReconnectNum++;
            if (m_ReconnectNum > 3)
            {
                netStatus = NetStatus.WaitToLogin;
                m_ReconnectNum = 0;
                Return2Login();
                return;
            }
        }
        else
        {
            netStatus = NetStatus.OnConnect;
            m_ReconnectNum = 0;
        }
        if (_socket != null)
            _socket.ConnectServer(host, port);
        // Starts the 5-second retry, which keeps calling SendConnect until a status branch in
        // Update stops all coroutines.
        base.StartCoroutine(ConnectTimeOut(host, port));
    }

    private IEnumerator ConnectTimeOut(string host, int port)
    {
        yield return new WaitForSeconds(5f);
        SendConnect(host, port);
    }

    private void Return2Login()
    {
        ILParams.Clear();
        ILCodeHelper.Get().DoFunc("DoReturnLogin");
    }

    /// <summary>
    /// Enters OnReconnect only once; later calls do nothing while a reconnect is under way, and
    /// control passes to the script function DoReconnect.
    /// </summary>
    private void ReConnect()
    {
        if (netStatus == NetStatus.OnReconnect) return;
        netStatus = NetStatus.OnReconnect;
        m_ReconnectNum = 0;
        ILParams.Clear();
        ILCodeHelper.Get().DoFunc("DoReconnect");
    }
    /// <summary>
    /// 关闭当前连接
    /// </summary>
    public void NetworkSocketClose()
    {
        if (_socket != null)
        {
            _socket.Close();
        }
        _socket = null;
    }
    /// <summary>
    /// 检测网络连接是否为空
    /// </summary>
    /// <returns></returns>
    public bool IsScoketNull()
    {
        return _socket == null;
    }
    /// <summary>
    /// 发送网络连接
    /// </summary>
    /// <param name="ID">消息ID</param>
    /// <param name="bs">数据</param>
    public void Send(int ID, byte[] bs)
    {
        // Messages are sent only in OK status and otherwise dropped without notice. cid is
        // incremented first, so when it starts at 0 the first message carries 1.
        if (_socket != null && netStatus == NetStatus.OK)
        {
            cid++;
            _socket.WriteMessage(ID, bs, cid, sid);
        }
    }

    private void OnDestroy()
    {
        if (_socket != null)
        {
            _socket.Close();
            _socket = null;
        }
        Debugger.Log("<NetworkManager> OnDestroy!");
    }



    /// <summary>
    /// Logs and stores the address only when it differs from the stored one.
    /// </summary>
    private void CheckIP()
    {
        string currentIP = GetIPv4Address();

        // 如果IP发生变化
        if (currentIP != ipAddress)
        {
            Debugger.Log("IP地址已更新: " + currentIP);
            ipAddress = currentIP;
        }
    }


    /// <summary>
    /// Returns the first IPv4 unicast address of the first active, non-loopback interface, in the
    /// order the system lists interfaces.
    /// </summary>
    public static string GetIPv4Address()
    {
        // 获取所有网络接口
        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

        foreach (NetworkInterface ni in interfaces)
        {
            // 跳过非活动接口和环回接口
            if (ni.OperationalStatus != OperationalStatus.Up ||
                ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                continue;

            // 获取该接口的IP属性
            IPInterfaceProperties properties = ni.GetIPProperties();

            // 遍历所有单播地址
            foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
            {
                // 只返回IPv4地址
                if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    return ip.Address.ToString();
                }
            }
        }

        // 如果没有找到合适的IP，返回本地回环地址
        return "127.0.0.1";
    }
}
