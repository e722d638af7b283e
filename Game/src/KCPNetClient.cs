/*
 * Implements a network peer over a KCP socket whose key starts as the constructor's param.
 * Received data goes to ReceivePayload, which reads a 4-byte id, copies the rest into a RecvMsg
 * queued on NetKManager, and marks the peer Connected on its first packet. Update must be called
 * regularly to drive the socket. Close disposes and nulls the socket, and Reconnect rebuilds it
 * from the stored address and param.
 */
using System;

public class KCPNetClient : NetPeer {

  private KCPSocket _kcpSocket;

  private uint _kcpKey;

  private readonly string _serverIp;

  private readonly int _serverPort;

  private readonly uint _param;

  public KCPNetClient(string ip, int port, uint param) : base(ip, port, param) {
    _serverIp = ip;
    _serverPort = port;
    _param = param;
    _kcpKey = param;
    _kcpSocket = new KCPSocket(ip, port, _kcpKey);
    _kcpSocket.AddReceiveListener(ReceivePayload);
  }

  protected override ENetClientType ClientType => ENetClientType.KCP;

  protected override void BeginConnect() {
    StartHeartBeat(ENetClientType.KCP, false);
  }

  protected override void OnConnectedSuccess() {
    _netStatus = ENetStatus.NetWork;
    try {
      OnConnectSuccess?.Invoke(ENetClientType.KCP);
    } catch (Exception e) {
      Debugger.LogError(e.Message);;
      throw;
    }
  }

  protected override void OnConnectTimeOut() {
    _curConnectTimes++;
    // The third timeout closes and reports CONNECT_TIME_OUT; the first two only set the status
    // back to Connect so another attempt runs.
    if (_curConnectTimes >= 3) {
      Close();
      try {
        OnDisConnect?.Invoke(ENetClientType.KCP, EDisconnectReason.CONNECT_TIME_OUT);
      } catch (Exception e) {
        Debugger.LogError(e.Message);;
        throw;
      }
    } else _netStatus = ENetStatus.Connect;
  }

  public override void Reconnect() {
    // A socket is rebuilt only after Close has nulled it; otherwise only the status is reset.
    if (_kcpSocket == null) {
      _kcpKey = _param;
      _kcpSocket = new KCPSocket(_serverIp, _serverPort, _kcpKey);
      _kcpSocket.AddReceiveListener(ReceivePayload);
      _curConnectTimes = 0;
    }
    _netStatus = ENetStatus.Connect;
  }

  protected override void OnKeepAliveError() {
    Close();
    _netStatus = ENetStatus.None;
    try {
      OnDisConnect?.Invoke(ENetClientType.KCP, EDisconnectReason.KEEP_ALIVE_ERROR);
    } catch (Exception e) {
      Console.WriteLine(e);
      throw;
    }
  }

  protected override void OnClose() {
    Close();
    try {
      OnDisConnect?.Invoke(ENetClientType.KCP, EDisconnectReason.SOCKET_ERROR);
    } catch (Exception e) {
      Console.WriteLine(e);
      throw;
    }
  }

  public override Action<ENetClientType> OnConnectSuccess { get; set; }

  public override Action<ENetClientType, EDisconnectReason> OnDisConnect { get; set; }

  public override void SendMessage(byte[] message, bool isCheckConnected = true) {
    if (isCheckConnected) {
      // With the check on, a message sent while not connected is dropped without notice.
      if (IsConnected) _kcpSocket.SendTo(message, message.Length);
    } else
      _kcpSocket.SendTo(message, message.Length);
  }

  protected override void ReceivePayload(byte[] mByteBuffer, int len) {
    base.ReceivePayload(mByteBuffer, len);

    // Anything shorter than the 4-byte id header is ignored.
    if (mByteBuffer == null || len < 4 || len > mByteBuffer.Length) return;

    _receiveStream.AddBuffer(mByteBuffer, len);

    var headerBs = _receiveStream.Peek(4);
    if (headerBs.Count < 4) return;

    //读包体的ID;
    int id = NetUtils.GetBufferInt(headerBs.Array, headerBs.Offset);
    _receiveStream.ReadZeroCopy(4);

    //读包体内容;
    int bodyLength = len - 4;
    var body = _receiveStream.ReadZeroCopy(bodyLength);

    var recvMsg = new RecvMsg();
    recvMsg.ID = id;
    recvMsg.m_Bts = new byte[bodyLength];
    // The body is copied so the queued message owns its own bytes, separate from the stream's
    // buffer.
    Array.Copy(body.Array, body.Offset, recvMsg.m_Bts, 0, body.Count);
    NetKManager.Instance.AddEvent(recvMsg);

    // The status is only ever raised here, never lowered.
    if (_netStatus < ENetStatus.Connected)
      _netStatus = ENetStatus.Connected;

    //整理一下;
    _receiveStream.Rebuild();
  }

  public override void Update() {
    if (_kcpSocket != null)
      _kcpSocket.Update();
    base.Update();
  }

  public override void Close() {
    base.Close();
    _kcpSocket?.Dispose();
    _kcpSocket = null;
    // The key is cleared here, and Reconnect restores it from _param.
    _kcpKey = 0;
  }
}
