/*
 * Holds the connection state machine shared by the TCP and KCP clients. Socket callbacks on other
 * threads only record an ENetStatus through SetNetStatus, and Update, called each frame, acts on
 * it. Connect starts BeginConnect and the timeout watch, Connected runs the subclass's success
 * step, NetWork keeps the heartbeat timer alive, and every error status ends in OnClose. A timer
 * sends heartbeats and flags KEEP_ALIVE_ERROR when no payload has arrived for 4000 ms, and Close
 * returns the fields to idle.
 */
using System;
using System.Diagnostics;

/// <summary>
/// 客户端网络通用抽象类，负责处理Tcp或Kcp的
/// 连接、心跳保持、消息的分包
/// </summary>
public abstract class NetPeer
{
    protected string _ip;
    protected int _port;
    private uint _param;
    protected float _connectTimeStamp;
    
    /// <summary>
    /// 16384 bytes; TCPNetClient also uses it as the largest whole frame it accepts, header
    /// included.
    /// </summary>
    protected const int MAX_RECV_LENGTH = 1024 * 16;
    protected const int MAX_SEND_LENGTH = 1024 * 16;
    protected const int TRY_CONNECT_TIMES = 3;
    protected const float CONNECT_TIM_OUT_STAMP = 1000 * 4;
    protected const int MSG_LEN_BIT_COUNT = 4; //消息长度所占位数
    protected const int MSG_ID_BIT_COUNT = 4; //消息ID所占位数
    protected const int MSG_HEAD_BIT_COUNT = MSG_LEN_BIT_COUNT + MSG_ID_BIT_COUNT; //消息头部长度
    
    private readonly Stopwatch _time = new Stopwatch();
    protected ENetStatus _netStatus = ENetStatus.None;
    protected int _curConnectTimes = 0;

    protected readonly byte[] _receiveBuffer;
    protected readonly ByteStream _receiveStream;
    
    private const int HEART_BEAT_MSG_ID = 3; //心跳消息ID
    private const float HEART_BEAT_OUT_TIME = 4000; //心跳超时（毫秒）
    private GmTimer _heartBeatTimer;
    private float _lastHeartBeatStamp;
    private byte[] _heartBeatData;
    
    
    protected abstract ENetClientType ClientType { get; }

    protected abstract void BeginConnect();

    protected abstract void OnConnectedSuccess();

    protected abstract void OnConnectTimeOut();

    public abstract void Reconnect();

    protected abstract void OnKeepAliveError();

    protected abstract void OnClose();

    public abstract Action<ENetClientType> OnConnectSuccess { get; set; }
    public abstract Action<ENetClientType, EDisconnectReason> OnDisConnect { get; set; }

    public abstract void SendMessage(byte[] message, bool isCheckConnected = true);

    /// <summary>
    /// Milliseconds on the stopwatch started in the constructor; Close stops the stopwatch and
    /// resets it to 0.
    /// </summary>
    protected float CurTime
    {
        get
        {
            if (_time != null)
            {
                return _time.ElapsedMilliseconds;
            }
            else
            {
                return 0;
            }
        }
    }
    
    /// <summary>
    /// A _connectTimeStamp of 0 means no connect is being timed. Update sets the stamp to CurTime +
    /// 4000, and this check needs a further 4000 ms, so the timeout fires once more than 8000 ms
    /// have passed since BeginConnect: started at CurTime 1000, the stamp is 5000 and the check
    /// turns true after 9000.
    /// </summary>
    protected bool IsConnectTimeOut
    {
        get
        {
            if (_connectTimeStamp > 0)
            {
                return CurTime - _connectTimeStamp > CONNECT_TIM_OUT_STAMP;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// _lastHeartBeatStamp stays 0 until the first payload arrives, so the check cannot fire before
    /// any data is received; after that, it fires once more than 4000 ms pass without a payload.
    /// </summary>
    private bool IsHeartBeatTimeOut
    {
        get
        {
            if (_lastHeartBeatStamp > 0)
            {
                return CurTime - _lastHeartBeatStamp > HEART_BEAT_OUT_TIME;
            }
            else
            {
                return false;
            }
        }
    }

    protected NetPeer(string ip, int port, uint param)
    {
        this._ip = ip;
        this._port = port;
        this._param = param;
        _receiveBuffer = new byte[MAX_RECV_LENGTH];
        _receiveStream = new ByteStream(MAX_RECV_LENGTH * 2);
        StartTime();
    }

    public virtual void Connect()
    {
        this._netStatus = ENetStatus.Connect;
    }

    public virtual bool IsConnected => _netStatus == ENetStatus.Connected || _netStatus == ENetStatus.NetWork;

    /// <summary>
    /// Overrides must call this base method so that each received chunk refreshes the heartbeat
    /// stamp.
    /// </summary>
    protected virtual void ReceivePayload(byte[] mByteBuffer, int len)
    {
        _lastHeartBeatStamp = CurTime;
    }

    protected virtual void HeartBeat()
    {
        // Update calls this every frame while in NetWork, and the null check creates the repeating
        // timer only once.
        if (_heartBeatTimer == null)
        {
            _heartBeatTimer = TimerManager.Instance.CreateTimer(TimerType.LOCAL, true, 1, () =>
            {
                if (IsHeartBeatTimeOut)
                {
                    // The timer is dropped and the status set to KEEP_ALIVE_ERROR, so the next
                    // Update calls OnKeepAliveError on the main thread.
                    TimerManager.Instance.RemoveTimer(_heartBeatTimer);
                    _heartBeatTimer = null;
                    _lastHeartBeatStamp = 0;
                    SetNetStatus(ENetStatus.KEEP_ALIVE_ERROR);
                    return;
                }

                StartHeartBeat(ClientType);
            });
        }
    }

    public virtual void Close()
    {
        // Status None makes Update return at once until Connect or Reconnect sets a new status;
        // clearing _heartBeatData lets the next heartbeat rebuild it for the client type.
        _ip = string.Empty;
        _port = 0;
        _param = 0;
        _receiveStream.Rebuild();
        _netStatus = ENetStatus.None;
        _curConnectTimes = 0;

        if (_heartBeatTimer != null)
        {
            TimerManager.Instance.RemoveTimer(_heartBeatTimer);
            _heartBeatTimer = null;
        }

        _heartBeatData = null;
        _connectTimeStamp = 0;
        _lastHeartBeatStamp = 0;
        StopTime();
    }

    public virtual void Update()
    {
        if (this._netStatus == ENetStatus.None) return;
        switch (this._netStatus)
        {
            case ENetStatus.None:
                break;
            case ENetStatus.Connect:
                // The status moves to ConnectTimeout before BeginConnect, so a Connected or error
                // status set by a callback, or by a synchronous failure, replaces it instead of
                // being replaced.
                _netStatus = ENetStatus.ConnectTimeout;
                _connectTimeStamp = CurTime + CONNECT_TIM_OUT_STAMP;
                BeginConnect();
                break;
            case ENetStatus.ConnectTimeout:
                if (IsConnectTimeOut)
                {
                    OnConnectTimeOut();
                }

                break;
            case ENetStatus.Connected:
                // The subclass's OnConnectedSuccess must move the status on (TCPNetClient sets
                // NetWork), or this case would run again every frame.
                _connectTimeStamp = 0;
                _curConnectTimes = 0;
                OnConnectedSuccess();
                break;
            case ENetStatus.NetWork:
                HeartBeat();
                break;
            case ENetStatus.KEEP_ALIVE_ERROR:
                OnKeepAliveError();
                break;
            case ENetStatus.Close:
                OnClose();
                break;
            case ENetStatus.Exception:
                OnClose();
                break;
            case ENetStatus.ErrorBeginConnect:
                OnClose();
                break;
            case ENetStatus.ErrorEndConnect:
                OnClose();
                break;
            case ENetStatus.ErrorBeginRead:
                OnClose();
                break;
            case ENetStatus.ErrorEndRead:
                OnClose();
                break;
            case ENetStatus.ErrorBeginWrite:
                OnClose();
                break;
            case ENetStatus.ErrorEndWrite:
                OnClose();
                break;
            case ENetStatus.ErrorReadZero:
                OnClose();
                break;
            case ENetStatus.ErrorMsgHeadSmall:
                OnClose();
                break;
            case ENetStatus.ErrorMsgLengthBig:
                OnClose();
                break;
            case ENetStatus.ErrorMsgParse:
                OnClose();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    protected void StartHeartBeat(ENetClientType clientType, bool isCheckConnected = true)
    {
        if (_heartBeatData == null)
        {
            GetHeartBeatData(clientType);
        }

        SendMessage(_heartBeatData, isCheckConnected);
    }

    /// <summary>
    /// The heartbeat uses message ID 3 in the same framing as NetKManager.GetSendBuffer: 8 bytes
    /// over TCP (length 0, then the ID), and otherwise the 4-byte ID alone.
    /// </summary>
    private void GetHeartBeatData(ENetClientType clientType)
    {
        if (clientType == ENetClientType.TCP)
        {
            byte[] buff = new byte[MSG_HEAD_BIT_COUNT];
            int len = 0;
            NetUtils.SetBufferInt(buff, len, 0);
            NetUtils.SetBufferInt(buff, HEART_BEAT_MSG_ID, MSG_LEN_BIT_COUNT);
            _heartBeatData = buff;
        }
        else
        {
            byte[] buff = new byte[MSG_ID_BIT_COUNT];
            NetUtils.SetBufferInt(buff, HEART_BEAT_MSG_ID, 0);
            _heartBeatData = buff;
        }
    }

    protected void SetNetStatus(ENetStatus status)
    {
        _netStatus = status;
    }

    private void StartTime()
    {
        _time.Restart();
    }

    private void StopTime()
    {
        _time.Reset();
    }
}
