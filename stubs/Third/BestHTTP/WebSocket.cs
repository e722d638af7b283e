// Stand-in of Best HTTP's WebSocket, handing on to System.Net.WebSockets.ClientWebSocket. Its
// events run on the main thread (through the engine's synchronization context), as Best HTTP's do.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, string reason);

    public enum WebSocketStates : byte { Connecting = 0, Open = 1, Closing = 2, Closed = 3, Unknown }

    public class WebSocket
    {
        readonly ClientWebSocket m_Socket = new ClientWebSocket();
        readonly SynchronizationContext m_Context;
        readonly CancellationTokenSource m_Stop = new CancellationTokenSource();
        readonly SemaphoreSlim m_SendLock = new SemaphoreSlim(1, 1);
        bool m_Closed;

        public Uri Uri { get; }
        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketBinaryDelegate OnBinary;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public bool IsOpen => m_Socket.State == WebSocketState.Open;

        /// <summary>The socket's state in Best HTTP's terms.</summary>
        public WebSocketStates State => m_Socket.State switch
        {
            WebSocketState.None => WebSocketStates.Connecting,
            WebSocketState.Connecting => WebSocketStates.Connecting,
            WebSocketState.Open => WebSocketStates.Open,
            WebSocketState.CloseSent => WebSocketStates.Closing,
            WebSocketState.CloseReceived => WebSocketStates.Closing,
            WebSocketState.Closed => WebSocketStates.Closed,
            WebSocketState.Aborted => WebSocketStates.Closed,
            _ => WebSocketStates.Unknown,
        };

        public WebSocket(Uri uri)
        {
            Uri = uri;
            m_Context = SynchronizationContext.Current;
        }

        /// <summary>When set before Open, the socket pings every PingFrequency milliseconds.</summary>
        public bool StartPingThread { get; set; }
        /// <summary>
        /// Fixed at 1000 milliseconds in this stub, while Best HTTP lets callers set the ping
        /// interval before opening.
        /// </summary>
        public int PingFrequency { get; } = 1000;

        public void Open()
        {
            if (StartPingThread) m_Socket.Options.KeepAliveInterval = TimeSpan.FromMilliseconds(Math.Max(1, PingFrequency));
            _ = Run();
        }

        async Task Run()
        {
            try
            {
                await m_Socket.ConnectAsync(Uri, m_Stop.Token);
            }
            catch (Exception e)
            {
                Raise(() => OnError?.Invoke(this, e.Message));
                return;
            }
            Raise(() => OnOpen?.Invoke(this));
            var buffer = new byte[16 * 1024];
            try
            {
                while (m_Socket.State == WebSocketState.Open)
                {
                    using var message = new MemoryStream();
                    WebSocketReceiveResult result;
                    do
                    {
                        result = await m_Socket.ReceiveAsync(new ArraySegment<byte>(buffer), m_Stop.Token);
                        message.Write(buffer, 0, result.Count);
                    } while (!result.EndOfMessage);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string reason = result.CloseStatusDescription;
                        if (m_Socket.State == WebSocketState.CloseReceived)
                            await m_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        Closed(code, reason);
                        return;
                    }
                    byte[] data = message.ToArray();
                    if (result.MessageType == WebSocketMessageType.Binary) Raise(() => OnBinary?.Invoke(this, data));
                    else Raise(() => OnMessage?.Invoke(this, Encoding.UTF8.GetString(data)));
                }
            }
            catch (Exception e)
            {
                if (!m_Closed) Raise(() => OnError?.Invoke(this, e.Message));
            }
        }

        void Closed(ushort code, string reason)
        {
            if (m_Closed) return;
            m_Closed = true;
            Raise(() => OnClosed?.Invoke(this, code, reason));
        }

        void Raise(Action action)
        {
            if (m_Context != null) m_Context.Post(_ => action(), null);
            else action();
        }

        public void Send(string message) => _ = SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text);

        public void Send(byte[] buffer) => _ = SendAsync(buffer, WebSocketMessageType.Binary);

        async Task SendAsync(byte[] data, WebSocketMessageType type)
        {
            await m_SendLock.WaitAsync();
            try
            {
                if (IsOpen) await m_Socket.SendAsync(new ArraySegment<byte>(data), type, true, m_Stop.Token);
            }
            catch (Exception e)
            {
                Raise(() => OnError?.Invoke(this, e.Message));
            }
            finally
            {
                m_SendLock.Release();
            }
        }

        public void Close() => Close(1000, "Bye!");

        public void Close(ushort code, string message)
        {
            _ = CloseAsync(code, message);
        }

        async Task CloseAsync(ushort code, string message)
        {
            try
            {
                if (IsOpen) await m_Socket.CloseOutputAsync((WebSocketCloseStatus)code, message, CancellationToken.None);
            }
            catch (Exception)
            {
            }
            Closed(code, message);
            m_Stop.Cancel();
        }
    }
}
