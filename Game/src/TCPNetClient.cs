/*
 * Implements TCP on top of NetPeer's state machine. Asynchronous connect, read and write callbacks
 * run off the main thread and only report back through SetNetStatus, while Update turns those
 * statuses into NetWork, disconnect callbacks or OnClose. Incoming bytes are gathered in the
 * receive stream, split into length-prefixed frames and posted to NetKManager as RecvMsg. Each
 * callback compares its AsyncState with the current _socket, so operations of a closed or replaced
 * socket are ignored.
 */
using System;
using System.Net;
using System.Net.Sockets;

public class TCPNetClient : NetPeer
{
    private TcpClient _socket;

    /// <summary>
    /// Kept apart from _ip and _port because Close blanks those; Reconnect restores them from here.
    /// </summary>
    private readonly string _serverIp;

    private readonly int _serverPort;
    
    public TCPNetClient(string ip, int port,uint param):base(ip,port,param)
    {
        _serverIp = ip;
        _serverPort = port;
    }

    protected override ENetClientType ClientType => ENetClientType.TCP;

    protected override void BeginConnect()
    {
        // Uses IPv4 when any address resolved for _ip is IPv4, and IPv6 otherwise; if _ip is a
        // host name, the lookup is synchronous.
        _socket = IsIPV4(_ip) ? new TcpClient(AddressFamily.InterNetwork) : new TcpClient(AddressFamily.InterNetworkV6);
        _socket.SendTimeout = 1000;
        _socket.ReceiveTimeout = 1000;
        _socket.NoDelay = true;
        _socket.ReceiveBufferSize = MAX_RECV_LENGTH;
        _socket.SendBufferSize = MAX_SEND_LENGTH;
        try
        {
            _socket.BeginConnect(_ip, _port, EndConnect, _socket);
        }
        catch (Exception)
        {
            _netStatus = ENetStatus.ErrorBeginConnect;
        }
    }

    protected override void OnConnectedSuccess()
    {
        // Set to NetWork first, so the next Update starts the heartbeat instead of calling this
        // again. Exceptions from the success callback are only logged.
        _netStatus = ENetStatus.NetWork;
        BeginRead();
        _connectTimeStamp = 0;
        _curConnectTimes = 0;
        try
        {
            OnConnectSuccess?.Invoke(ENetClientType.TCP);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

    protected override void OnConnectTimeOut()
    {
        // Close runs before the callback, and NetKManager only reports a TCP timeout without
        // retrying.
        _netStatus = ENetStatus.None;
        Close();
        try
        {
            OnDisConnect?.Invoke(ENetClientType.TCP, EDisconnectReason.CONNECT_TIME_OUT);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

    public override void Reconnect()
    {
        Close();
        _ip = _serverIp;
        _port = _serverPort;
        if (string.IsNullOrEmpty(_ip) || _port <= 0)
        {
            Debugger.LogError(string.Format("IP :{0} Port :{1}", _ip, _port));
            return;
        }

        // The Connect status makes the next Update call BeginConnect; with an empty saved address
        // or a port that is not positive, the client stays idle.
        _netStatus = ENetStatus.Connect;
    }

    protected override void OnKeepAliveError()
    {
        Close();
        _netStatus = ENetStatus.None;
        try
        {
            // Unlike the connect callbacks, exceptions from OnDisConnect here are printed and
            // rethrown to the caller of Update.
            OnDisConnect?.Invoke(ENetClientType.TCP, EDisconnectReason.KEEP_ALIVE_ERROR);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    /// <summary>
    /// Every socket and framing error status ends here and is reported as SOCKET_ERROR.
    /// </summary>
    protected override void OnClose()
    {
        Close();
        try
        {
            OnDisConnect?.Invoke(ENetClientType.TCP, EDisconnectReason.SOCKET_ERROR);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    public override Action<ENetClientType> OnConnectSuccess { get; set; }
    public override Action<ENetClientType, EDisconnectReason> OnDisConnect { get; set; }

    public override void SendMessage(byte[] message, bool isCheckConnected = true)
    {
        // With isCheckConnected false, the write is attempted whatever the status; otherwise it is
        // skipped silently unless the status is Connected or NetWork.
        if (isCheckConnected)
        {
            if (IsConnected)
            {
                _socket.GetStream().BeginWrite(message, 0, message.Length, OnWrite, _socket);
            }
        }
        else
        {
            _socket.GetStream().BeginWrite(message, 0, message.Length, OnWrite, _socket);
        }
    }

    protected override void ReceivePayload(byte[] mByteBuffer, int len)
    {
        base.ReceivePayload(mByteBuffer, len);
        _receiveStream.AddBuffer(mByteBuffer, len);

        while (true)
        {
            ArraySegment<byte> headBuffer = _receiveStream.Peek(MSG_HEAD_BIT_COUNT);
            if (headBuffer.Count < MSG_HEAD_BIT_COUNT)
            {
                break;
            }

            int msgLength = NetUtils.GetBufferInt(headBuffer.Array, headBuffer.Offset);
            int msgId = NetUtils.GetBufferInt(headBuffer.Array, headBuffer.Offset + MSG_LEN_BIT_COUNT);

            // A frame with length 10 needs 18 bytes, so with 12 bytes buffered the loop stops and
            // waits for more reads. A negative length, or one large enough that adding 8 wraps
            // negative, gives ErrorMsgHeadSmall, and a total over 16384 gives ErrorMsgLengthBig.
            int totalLength = msgLength + MSG_HEAD_BIT_COUNT;
            if (totalLength < MSG_HEAD_BIT_COUNT)
            {
                SetNetStatus(ENetStatus.ErrorMsgHeadSmall);
                return;
            }

            if (totalLength > MAX_RECV_LENGTH)
            {
                SetNetStatus(ENetStatus.ErrorMsgLengthBig);
                return;
            }

            //没有接收到完整的消息
            if (_receiveStream.ValidLength < totalLength)
            {
                break;
            }

            // Read zero copy.
            _receiveStream.ReadZeroCopy(MSG_HEAD_BIT_COUNT);
            ArraySegment<byte> msgBuffer = _receiveStream.ReadZeroCopy(msgLength);
            RecvMsg recvMsg = new RecvMsg();
            recvMsg.ID = msgId;
            // Copied so that the RecvMsg does not share the segment's array; AddEvent queues it
            // from this callback thread.
            recvMsg.m_Bts = new byte[msgBuffer.Count];
            Array.Copy(msgBuffer.Array, msgBuffer.Offset, recvMsg.m_Bts, 0, msgBuffer.Count);
            NetKManager.Instance.AddEvent(recvMsg);
        }

        // Reached only when the loop ends normally; the error returns above skip it.
        _receiveStream.Rebuild();
    }

    public override void Close()
    {
        base.Close();
        if (_socket != null)
        {
            _socket.Close();
            // After this, callbacks still pending for the old socket return at their Equals check.
            _socket = null;
        }
    }

    private void OnWrite(IAsyncResult result)
    {
        TcpClient socket = result.AsyncState as TcpClient;
        if (socket == null)
        {
            SetNetStatus(ENetStatus.ErrorEndConnect);
            return;
        }

        if (!socket.Equals(_socket))
        {
            return;
        }

        try
        {
            // Write errors are only logged and leave the status unchanged.
            _socket.GetStream().EndWrite(result);
        }
        catch (Exception exception)
        {
            Debugger.LogError(exception.Message);
        }
    }

    private bool IsIPV4(string ip)
    {
        IPAddress[] _ipAddress = System.Net.Dns.GetHostAddresses(ip);
        foreach (IPAddress _ip in _ipAddress)
        {
            if (_ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return true;
            }
        }

        return false;
    }

    private void EndConnect(IAsyncResult result)
    {
        TcpClient socket = result.AsyncState as TcpClient;
        if (socket == null)
        {
            SetNetStatus(ENetStatus.ErrorEndConnect);
            return;
        }

        if (!socket.Equals(_socket))
        {
            return;
        }

        try
        {
            _socket.EndConnect(result);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            SetNetStatus(ENetStatus.ErrorEndConnect);
            return;
        }

        // Update then calls OnConnectedSuccess on the main thread.
        SetNetStatus(ENetStatus.Connected);
    }

    private void BeginRead()
    {
        try
        {
            _socket.GetStream().BeginRead(_receiveBuffer, 0, MAX_RECV_LENGTH, EndRead, _socket);
        }
        catch (Exception e)
        {
            Debugger.LogError(e.Message);
            SetNetStatus(ENetStatus.ErrorBeginRead);
        }
    }

    private void EndRead(IAsyncResult result)
    {
        TcpClient socket = result.AsyncState as TcpClient;
        if (socket == null)
        {
            return;
        }

        if (!socket.Equals(_socket))
        {
            return;
        }

        int numRead = 0;
        try
        {
            numRead = _socket.GetStream().EndRead(result);
        }
        catch (Exception)
        {
            SetNetStatus(ENetStatus.ErrorEndRead);
            return;
        }

        // A read of 0 bytes means the remote side closed the connection.
        if (numRead < 1)
        {
            SetNetStatus(ENetStatus.ErrorReadZero);
        }
        else
        {
            try
            {
                ReceivePayload(_receiveBuffer, numRead);
            }
            catch (Exception e)
            {
                Debugger.LogError(e.Message);
                SetNetStatus(ENetStatus.ErrorMsgParse);
                return;
            }

            // The next read starts only after parsing, so _receiveBuffer is never refilled while
            // ReceivePayload is using it.
            BeginRead();
        }
    }
}
