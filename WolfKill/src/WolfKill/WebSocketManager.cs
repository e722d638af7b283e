/*
 * Keeps a single BestHTTP WebSocket to the game server. Connect always tears down the previous
 * socket through Clear, opens a new one and starts a 5-second timer; if OnWebOpen has not
 * cancelled it by then, DoReInit reconnects, up to three times, before showing an error toast.
 * Incoming binary frames are split into a 4-byte message id and a payload that go to MsgHandler,
 * and an empty frame is raised as a disconnect. Outgoing frames from Send are a 4-byte op code, a
 * 2-byte session id and the payload, all in BitConverter's platform byte order.
 */
using System;
using System.Text;
using BestHTTP.WebSocket;
using Google.Protobuf;
using UnityEngine;

namespace WolfKill {
public class WebSocketManager : IxsaRa.ModuleBase<WebSocketManager> {
    /// <summary>
    /// Negative codes stay clear of positive message ids; VIRTUAL_CONNECT also serves as Send's
    /// default meaning that no session id is forced.
    /// </summary>
    public const int VIRTUAL_CONNECT              = -100;
    public const int VIRTUAL_CONNECT_SERVER_SUCCEED      = -101;
    public const int VIRTUAL_CONNECT_SERVER_REFUSE       = -102;
    public const int VIRTUAL_CLOSE                = -103;
    public const int OPERATION_BUSY               = -104;
    public const int AUTH = -105;
    /// <summary>The game's logic server: the session id the link holds, none forced.</summary>
    public const int SERVER_ID_LOGIC = VIRTUAL_CONNECT;

    public WebGameSate mState = WebGameSate.Ready;
    public string mHostUrl = "";
    public EReconnectedStatus ReconnectedStatus;
    /// <summary>
    /// Connection timeout timer; Connect creates it, and OnWebOpen and Clear remove it.
    /// </summary>
    public GmTimer mConnectTimer;
    

    private WebSocket _webSocket;

    public void Init(string connectStr) {
        // Only Init resets the retry count; DoReInit calls Connect directly so the count keeps
        // growing across timeouts.
        mReConnectCount       = 0;
        this.Connect(connectStr);
    }

    private void Connect(string connectStr) {
        // Clear unhooks and closes any earlier socket and blanks mHostUrl, so the URL is set again
        // right after.
        this.Clear();
        mHostUrl = connectStr;
        _webSocket                         =  new WebSocket(new Uri(connectStr));
        _webSocket.OnOpen                  += OnWebOpen;
        _webSocket.OnBinary                += OnMessage;//有消断开连接的时候，会当作二进制数据
        _webSocket.OnClosed                += OnWebSocketClosed;
        _webSocket.OnError                 += OnWebError;
        _webSocket.StartPingThread         =  false;//自己定义心跳包
        _webSocket.Open();
        if (mConnectTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mConnectTimer);
        }
        // If the socket has not opened within 5 s of real time, the timer triggers another
        // connection attempt.
        mConnectTimer = TimerManager.Instance.CreateTimer(TimerType.RealTime, false, 5f, ()=> {
            DoReInit();
        });
        
        
    }

    private int mReConnectCount = 0;

    private void DoReInit()
    {
        Debugger.LogError("!!!!!!!!!!!!!DoReInit");
        mReConnectCount++;
        // Timeouts 1 to 3 reconnect; the 4th resets the count, stops the timer and shows the error
        // toast, so Init leads to at most four attempts.
        if (mReConnectCount <= 3)
        {
            Connect(mHostUrl);
        }
        else
        {
            mReConnectCount = 0;
            TimerManager.Instance.RemoveTimer(mConnectTimer);
            mConnectTimer = null;
            CommonUIUtils.ShowToast("网络错误,请退出重试");
        }
    }

    public override void Dispose() {
        base.Dispose();
        Clear();
    }

    void OnWebError(WebSocket websocket, string reason) {
        Debugger.Log("~~~~~~~~~~~WebSocket OnWebError");
    }

    private void OnWebSocketClosed(WebSocket websocket, UInt16 code, String message) {
        Debugger.Log($"~~~~~~~~~~~WebSocket关闭 code = {code}");
    }

    private void OnMessage(WebSocket websocket, byte[] data) {
        // A zero-length frame is treated as a disconnect signal rather than a message.
        if (data.Length == 0)
        {
            Debugger.Log("OnDisconnected");
            Events.Net.OnDisconnected.SafeInvoke();
            return;
        }
        // Non-empty frames must hold at least 4 bytes; shorter ones make ToInt32 throw. Example: a
        // 10-byte frame gives a 6-byte payload.
        int msgID = BitConverter.ToInt32(data, 0);
        byte[] msgContent = new byte[data.Length - 4];
        System.Array.Copy(data,4,msgContent,0,msgContent.Length);
        
        OutputMsgInfo(msgID, msgContent,"<<<<<<<<<<<<<<<Received :");
        if (msgID != 10042)
        {
            Debugger.Log("recv msgid = " + msgID);
        }
        MsgHandler.OnMessage(msgID, msgContent);
    }

    private void OnWebOpen(WebSocket websocket) {
        Debugger.Log("~~~~~~~~~~~WebSocket open");
        // A successful open cancels the timeout, clears the reconnect status and raises
        // OnWebSocketOpen.
        if (mConnectTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mConnectTimer);
        }

        mConnectTimer = null;
        this.ReconnectedStatus = EReconnectedStatus.NONE;
        Events.Net.OnWebSocketOpen.SafeInvoke();
    }

    public void ConnectToGame() {
    }

    private void SendMessage(int oprCode, string str) {
        if (_webSocket.IsOpen == false)
        {
            Debugger.LogError("~~~~~~~~~~~WebSocket is not Opened!");
            return;
        }
        
        byte[] opBytes = BitConverter.GetBytes(oprCode);
        byte[] sidBytes = BitConverter.GetBytes(GetSid(oprCode));
        byte[] outBytes = new byte[6];
        if (string.IsNullOrEmpty(str) == false)
        {
            byte[] strBytes = Encoding.UTF8.GetBytes(str);
            outBytes = new byte[6 + strBytes.Length];
            Array.Copy(opBytes,0,outBytes,0,4);
            Array.Copy(sidBytes,0,outBytes,4,2);
            Array.Copy(strBytes,0,outBytes,6,strBytes.Length);
        }
        else
        {
            Array.Copy(opBytes,0,outBytes,0,4);
            Array.Copy(sidBytes,0,outBytes,4,2);
        }
        
        _webSocket.Send(outBytes);
        
        byte[] newStrBytes = new byte[1];
        if (string.IsNullOrEmpty(str) == false)
        {
            newStrBytes = Encoding.UTF8.GetBytes(str);
        }
        
        OutputMsgInfo(oprCode, newStrBytes, ">>>>>>>>>>>>>>>SendMessage:");
    }

    /// <summary>
    /// Example: a 10-byte payload becomes a 16-byte frame. Any enforceSid other than -100 replaces
    /// the session id from GetSid, so -100 itself can never be forced.
    /// </summary>
    public void Send(int oprCode, byte[] data, short enforceSid = VIRTUAL_CONNECT)
    {
        // With no open socket the message is logged and dropped, not queued.
        if (_webSocket == null || _webSocket.IsOpen == false) {
            Debugger.LogError("~~~~~~~~~~~WebSocket is not Opened!");
            return;
        }

        if (oprCode != 10041)
        {
            Debugger.Log($"send msg id = {oprCode}");
        }

        byte[] op     = BitConverter.GetBytes(oprCode);
        short SID = GetSid(oprCode);
        if (enforceSid != VIRTUAL_CONNECT) {
            SID = enforceSid;
        }

        byte[] sid    = BitConverter.GetBytes(SID);
        byte[] output = new byte[6 + data.Length];
        System.Array.Copy(op, 0, output, 0, 4);//复制数组转换为byte[]的数据
        System.Array.Copy(sid, 0, output, 4, 2);
        System.Array.Copy(data, 0, output, 6, data.Length);
        _webSocket.Send(output);
    }

    /// <summary>
    /// Flags the status as reconnecting before Clear and a fresh Init, which resets the retry count
    /// and connects to the configured server URL.
    /// </summary>
    public void ReConnect() {
        Debugger.Log("~~~~~~~~~~~WebSocket ReConnect");
        ReconnectedStatus = EReconnectedStatus.ReConnecting;
        Clear();
        Init(AppConst.wolfservertmpUrl);
    }

    public short GetSid(int oprCode) {
        // The session id comes from NetMod whatever the op code, cast to short, which keeps its
        // low 16 bits.
        return (short)IxsaRa.Singleton<NetMod>.Inst.Sid;
    }
    

    public override void Clear() {
        Debugger.Log("~~~~~~~~~~~WebSocket Clear");
        if (_webSocket != null) {
            // Handlers are unhooked before Close so events raised by the closing socket do not
            // reach this module.
            _webSocket.OnOpen                  -= OnWebOpen;
            _webSocket.OnBinary                -= OnMessage;//有消断开连接的时候，会当作二进制数据
            _webSocket.OnClosed                -= OnWebSocketClosed;
            _webSocket.OnError                 -= OnWebError;
            _webSocket.Close();
            _webSocket = null;
        }

        base.Clear();
        mHostUrl = "";
        if (mConnectTimer != null)
        {
            TimerManager.Instance.RemoveTimer(mConnectTimer);
        }
        mConnectTimer = null;
    }

    private static void OutputMsgInfo(int id, byte[] data, string prefix)
    {
        MsgId msgId;
        // Enum.TryParse accepts any numeric string, so this stops few ids; heartbeats and messages
        // MsgPoolAll cannot build are the ones not logged.
        if (Enum.TryParse(id.ToString(), out msgId) == false) return;
        if (msgId == MsgId.CsplatformHeartbeatRequest || msgId == MsgId.ScplatformHeartbeatResponse || msgId == MsgId.Csheartbeat || msgId == MsgId.Scheartbeat) return;
        var msg = MsgPoolAll.GetMsg(id, data);
        if (msg == null) return;
        try
        {
            Debugger.Log($"{prefix}  {msgId} data = {msg}", LogChannel.LC_GAMEKIT);
        }
        catch (Exception e)
        {
            // If formatting the message body throws, the id is still logged without it.
            Debugger.Log($"{prefix}  {msgId}", LogChannel.LC_GAMEKIT);
        }
    }
}
}
