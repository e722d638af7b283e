/*
 * Acts as the scene-level network front end. Init picks TCP or KCP, ConnectToServer builds the
 * matching NetPeer, wires its callbacks and starts connecting, and Update drives the peer each
 * frame. A KCP connect timeout makes it close the peer and reconnect over TCP with the saved
 * address. Receive code on other threads queues RecvMsg objects through AddEvent, and Update
 * drains them on the main thread, passing each to scripted "DoMsg" handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetKManager : MonoBehaviour
{
    private ENetClientType NetClientType;
    private NetPeer NetClient;
    
    public static NetKManager Instance;
    public Action OnConnectedAct;
    public Action<EDisconnectReason> OnDisconnectedAct;

    /// <summary>
    /// Holds ip, TCP port, KCP port and param so that SwitchToNetClient can repeat ConnectToServer.
    /// </summary>
    private Tuple<string, int, int, uint> ClientInfo;

    private void Awake()
    {
        Instance = this;
    }

    public void Init(ENetClientType netClientType)
    {
        NetClientType = netClientType;
    }

    /// <summary>
    /// 链接服务器
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port">tcp端口号</param>
    /// <param name="kcpPort">kcp端口号</param>
    /// <param name="param"></param>
    public void ConnectToServer(string ip, int port, int kcpPort, uint param = 0)
    {
        ClientInfo = new Tuple<string, int, int, uint>(ip, port, kcpPort, param);
        
        // An existing peer is kept even if NetClientType has changed; only its callbacks are reset
        // and Connect is called again.
        if (NetClient == null)
        {
            switch (NetClientType)
            {
                case ENetClientType.TCP:
                    NetClient = new TCPNetClient(ip, port, param);
                    break;
                case ENetClientType.KCP:
                    NetClient = new KCPNetClient(ip, kcpPort, param);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        if (NetClient != null)
        {
            NetClient.OnConnectSuccess = OnConnectSuccess;
            NetClient.OnDisConnect =  OnDisConnect;
            NetClient.Connect();
        }
    }
    
    private void OnDisConnect(ENetClientType netClientType, EDisconnectReason reason)
    {
        if (netClientType == ENetClientType.KCP)
        {
            // Only a KCP connect timeout falls back to TCP; other reasons and every TCP disconnect
            // are only reported. OnDisconnectedAct runs in both cases, after the switch has
            // already begun the TCP connect.
            if (reason == EDisconnectReason.CONNECT_TIME_OUT)
            {
                //KCP切换到TCP
                SwitchToNetClient(ENetClientType.TCP);
            }
        }
        //只断开网关的时候调用
        OnDisconnectedAct?.Invoke(reason);
        Debugger.LogError("OnDisConnect " + reason.ToString());
    }

    private void SwitchToNetClient(ENetClientType netClientType)
    {
        NetClientType = netClientType;
        // Stop nulls NetClient, so ConnectToServer below creates a TCPNetClient on the TCP port
        // instead of reusing the KCP peer.
        Stop();
        ConnectToServer(ClientInfo.Item1,ClientInfo.Item2,ClientInfo.Item3,ClientInfo.Item4);
    }
    private void OnConnectSuccess(ENetClientType netClientType)
    {
        Debugger.LogError($"连接服务器成功 {netClientType}");
        OnConnectedAct?.Invoke();
    }

    public void Send(int ID, byte[] buffer)
    {
        if (NetClient != null && NetClient.IsConnected)
        {
            byte[] bytes = GetSendBuffer(ID, buffer);
            NetClient.SendMessage(bytes);
        }
    }

    /// <summary>
    /// Frames a message the way the peer expects it: TCP gets an 8-byte header [payload
    /// length][id], and KCP gets only the 4-byte id. For example, id 5 with a 10-byte payload gives
    /// 18 bytes over TCP (10 at offset 0, 5 at offset 4, data from offset 8) and 14 bytes over KCP.
    /// </summary>
    private byte[] GetSendBuffer(int id, byte[] buffer)
    {
        if (NetClientType == ENetClientType.TCP)
        {
            byte[] _zip = buffer;
            int _length = 0;
            _length = _zip.Length;

            byte[] _buffer = new byte[_length + 8];
            NetUtils.SetBufferInt(_buffer, _length, 0);
            NetUtils.SetBufferInt(_buffer, id, 4);
            Array.Copy(_zip, 0, _buffer, 8, buffer.Length);
            return _buffer;
        }
        else
        {
            byte[] _zip = buffer;
            int _length = 0;
            _length = _zip.Length;

            byte[] _buffer = new byte[_length + 4];
            NetUtils.SetBufferInt(_buffer, id, 0);
            Array.Copy(_zip, 0, _buffer, 4, buffer.Length);
            return _buffer;
        }
    }


    // Update is called once per frame
    public void Update()
    {
        if (NetClient != null)
        {
            NetClient.Update();
        }

        // 客户端在主线程执行消息队列,保证只还是只执行一遍
        lock (_lockObject)
        {
            try
            {
                for (int i = 0; i < m_RecvMsgList.Count; ++i)
                {
                    RecvMsg msg = m_RecvMsgList[i];
                    msg.Tp = 0;

                    ILParams.Clear();
                    // Each message reaches the script side as the single entry of
                    // ILParams.ms_SysParamList before "DoMsg" is called.
                    ILParams.ms_SysParamList.Add(msg);

                    ILCodeHelper.Get().DoFunc("DoMsg");
                }
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
                // The exception is rethrown, and finally still clears the whole list, so messages
                // queued after the failing one are not dispatched.
                throw e;
            }
            finally
            {
                m_RecvMsgList.Clear();
            }
        }
    }

    private void OnDestroy()
    {
        if (NetClient != null)
        {
            NetClient.Close();
            NetClient = null;
        }
        
        Debugger.Log("<NetworkManager> OnDestroy!");
    }

    public void Stop()
    {
        if (NetClient != null)
        {
            NetClient.Close();
            NetClient = null;
        }
    }

    private List<RecvMsg> m_RecvMsgList = new List<RecvMsg>();

    public void AddEvent(RecvMsg msg)
    {
        lock (_lockObject)
        {
            m_RecvMsgList.Add(msg);
        }
    }

    private static readonly object _lockObject = new object();
}
