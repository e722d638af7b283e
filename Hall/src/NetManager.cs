using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Selrevio
{
    /// <summary>
    /// The hall's socket client: one connection to the room server (Connect, Emit) and one to the
    /// common server (ConnectCommon, EmitCommon). A message goes out as {"type": event, "data": ...};
    /// a message comes in as a NetResponse and reaches the listeners of its typeid through
    /// AMessageProcess on the main thread (the common connection's marked IsCommon). A connection that
    /// opens is told to the listeners of -1. WolfKill drives the room connection through
    /// NetManagerUtils' messages -700001 (connect), -700002 (disconnect) and -700003 (emit).
    /// </summary>
    public class NetManager
    {
        /// <summary>The typeid listeners get when a connection opens.</summary>
        public const int ConnectedId = -1;

        private static NetManager _inst;
        public static NetManager Inst => _inst ??= new NetManager();

        private readonly Connection _room = new Connection(false);
        private readonly Connection _common = new Connection(true);
        private readonly ConcurrentQueue<NetResponse> _received = new ConcurrentQueue<NetResponse>();
        private GmTimer _pump;

        private NetManager()
        {
            AMessageEvent.AddMessageListenerStr(-700001, Connect);
            AMessageEvent.AddMessageListenerStr(-700002, _ => DisConnect());
            AMessageEvent.AddMessageListenerStr(-700003, json => _room.Send(json));
        }

        public void Connect(string url) => Open(_room, url);

        public void ConnectCommon(string url) => Open(_common, url);

        public void DisConnect() => _room.Close();

        public void DisConnectCommon() => _common.Close();

        public void Emit(string type, object data) => _room.Send(Frame(type, data));

        public void EmitCommon(string type, object data) => _common.Send(Frame(type, data));

        public bool IsConnected => _room.IsOpen;

        /// <summary>Hands a reply that came another way to the listeners of its typeid, as if pushed.</summary>
        public void onMessage(NetResponse response) => AMessageProcess.DoMessageNet(response.TypeId, response);

        private static string Frame(string type, object data)
        {
            return JsonConvert.SerializeObject(new MsgSocketResponse { type = type, data = data });
        }

        private void Open(Connection connection, string url)
        {
            if (_pump == null && TimerManager.Instance is object)
            {
                _pump = TimerManager.Instance.CreateTimer(TimerType.REAL, true, 0f, Dispatch);
            }
            connection.Open(url, _received);
        }

        /// <summary>Hands what came in to its listeners; the timer calls it every frame.</summary>
        public void Dispatch()
        {
            while (_received.TryDequeue(out var response))
            {
                AMessageProcess.DoMessageNet(response.TypeId, response);
            }
        }

        private sealed class Connection
        {
            private readonly bool _isCommon;
            private ClientWebSocket _socket;
            private CancellationTokenSource _cancel;
            private TaskCompletionSource<bool> _connected;
            private Task _sending = Task.CompletedTask;

            public Connection(bool isCommon)
            {
                _isCommon = isCommon;
            }

            public bool IsOpen => _socket != null && _socket.State == WebSocketState.Open;

            public void Open(string url, ConcurrentQueue<NetResponse> received)
            {
                Close();
                var socket = _socket = new ClientWebSocket();
                // The hall's socket stand-in on this machine serves wss with a certificate it made
                // at its start: a loopback address is taken at its word, any other host is checked.
                socket.Options.RemoteCertificateValidationCallback = (sender, certificate, chain, errors) =>
                    errors == SslPolicyErrors.None || (IPAddress.TryParse(new Uri(url).Host, out var ip) && IPAddress.IsLoopback(ip));
                var cancel = _cancel = new CancellationTokenSource();
                var connected = _connected = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                _ = Run(socket, new Uri(url), received, connected, cancel.Token);
            }

            private async Task Run(ClientWebSocket socket, Uri uri, ConcurrentQueue<NetResponse> received,
                TaskCompletionSource<bool> connected, CancellationToken token)
            {
                try
                {
                    await socket.ConnectAsync(uri, token);
                    connected.TrySetResult(true);
                    received.Enqueue(new NetResponse { TypeId = ConnectedId, IsCommon = _isCommon });
                    var buffer = new byte[16 * 1024];
                    var text = new StringBuilder();
                    while (socket.State == WebSocketState.Open && !token.IsCancellationRequested)
                    {
                        var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                        if (result.MessageType == WebSocketMessageType.Close) break;
                        text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                        if (!result.EndOfMessage) continue;
                        var response = JsonConvert.DeserializeObject<NetResponse>(text.ToString());
                        text.Clear();
                        if (response == null) continue;
                        response.IsCommon = _isCommon;
                        received.Enqueue(response);
                    }
                }
                catch (Exception e) when (!(e is OperationCanceledException))
                {
                    Debugger.LogWarning("NetManager " + uri + ": " + e.Message);
                }
                catch (OperationCanceledException)
                {
                }
                connected.TrySetResult(false);
            }

            public void Send(string json)
            {
                var socket = _socket;
                var connected = _connected;
                if (socket == null || connected == null) return;
                var bytes = Encoding.UTF8.GetBytes(json);
                // Sends go out one after another, once the connection is open.
                _sending = _sending.ContinueWith(async _ =>
                {
                    try
                    {
                        if (await connected.Task && socket.State == WebSocketState.Open)
                        {
                            await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                        }
                    }
                    catch (Exception e)
                    {
                        Debugger.LogWarning("NetManager send: " + e.Message);
                    }
                }).Unwrap();
            }

            public void Close()
            {
                _cancel?.Cancel();
                _socket?.Dispose();
                _socket = null;
                _cancel = null;
                _connected = null;
            }
        }
    }
}
