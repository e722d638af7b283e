// Stand-in of the WolfKill game server, which is not rebuilt. It listens on this machine only,
// accepts the game's WebSocket, answers what the client needs to keep its connection (heartbeat
// with the server's clock, connect, auth) from the request's own values and each room's seats and
// owner, records every frame the client sends, and pushes
// the messages a caller hands it. Frames: client to server [int32 id][int16 sid][payload],
// server to client [int32 id][payload] (WolfKill.WebSocketManager).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

public class WolfKillServer : IDisposable
{
    public const int HeartbeatRequest = 10041, HeartbeatResponse = 10042;
    public const int AuthRequest = 1, AuthResponse = 2;
    public const int ConnectRequest = 5015, ConnectRequestV2 = 5036, ConnectResponse = 5016;

    private readonly TcpListener _listener;
    private readonly List<WebSocket> _clients = new List<WebSocket>();
    private readonly CancellationTokenSource _stop = new CancellationTokenSource();
    private readonly SemaphoreSlim _sendLock = new SemaphoreSlim(1, 1);
    private const int MaxPlayer = 12;

    /// <summary>A room's seats (seat number to its player) and its owner, the first to join.</summary>
    private class Room
    {
        public readonly SortedDictionary<int, PBUserInfo> Seats = new SortedDictionary<int, PBUserInfo>();
        public int Owner;
    }
    private readonly Dictionary<int, Room> _rooms = new Dictionary<int, Room>();

    /// <summary>Every frame a client sent: message id, session id, payload.</summary>
    public readonly BlockingCollection<(int Id, short Sid, byte[] Body)> Received = new BlockingCollection<(int, short, byte[])>();

    public WolfKillServer(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;
    public string Url => "ws://127.0.0.1:" + Port + "/gate";
    public int ClientCount { get { lock (_clients) return _clients.Count; } }

    public WolfKillServer Start()
    {
        _listener.Start();
        _ = Task.Run(AcceptLoop);
        return this;
    }

    private async Task AcceptLoop()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient tcp;
            try { tcp = await _listener.AcceptTcpClientAsync(_stop.Token); }
            catch (Exception) { return; }
            _ = Serve(tcp);
        }
    }

    private async Task Serve(TcpClient tcp)
    {
        using (tcp)
        {
            NetworkStream stream = tcp.GetStream();
            if (!await WebSocketHandshake.Answer(stream)) return;
            WebSocket socket = WebSocket.CreateFromStream(stream, new WebSocketCreationOptions { IsServer = true, KeepAliveInterval = TimeSpan.Zero });
            lock (_clients) _clients.Add(socket);
            try
            {
                var buffer = new byte[64 * 1024];
                var frame = new MemoryStream();
                while (socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, _stop.Token);
                    if (result.MessageType == WebSocketMessageType.Close) break;
                    frame.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;
                    byte[] data = frame.ToArray();
                    frame.SetLength(0);
                    if (data.Length >= 6) await OnFrame(socket, data);
                }
            }
            catch (Exception) { }
            finally { lock (_clients) _clients.Remove(socket); }
        }
    }

    private async Task OnFrame(WebSocket socket, byte[] data)
    {
        int id = BitConverter.ToInt32(data, 0);
        short sid = BitConverter.ToInt16(data, 4);
        byte[] body = new byte[data.Length - 6];
        Array.Copy(data, 6, body, 0, body.Length);
        Received.Add((id, sid, body));
        switch (id)
        {
            case HeartbeatRequest:
                await SendTo(socket, HeartbeatResponse, new SCPlatformHeartbeatResponse { Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() });
                break;
            case ConnectRequest:
            case ConnectRequestV2:
                await SendTo(socket, ConnectResponse, new SCOnConnect { PbSnapshot = Snapshot(CSOnConnect.Parser.ParseFrom(body)) });
                break;
            case AuthRequest:
                await SendTo(socket, AuthResponse, Auth(CSAuth.Parser.ParseFrom(body), sid));
                break;
        }
    }

    /// <summary>The room the client asked for, on the table type it asked for, with every player
    /// seated in it and one voice channel, with a key made for the channel and the player: the
    /// client keeps its seat when it comes back, else takes the seat it asks for if free, else the
    /// first free seat; the first to join owns the room.</summary>
    private PBSnapshot Snapshot(CSOnConnect request)
    {
        int roomId = request.RoomId;
        var snapshot = new PBSnapshot
        {
            RoomInfo = new PBRoomInfo { RoomId = roomId, RoomName = roomId.ToString(), ChannelName = "wolfkill_" + roomId, MaxPlayer = MaxPlayer },
        };
        if (request.ToRoomInfo != null)
        {
            snapshot.RoomInfo.GameType = request.ToRoomInfo.RoomType;
            snapshot.RoomInfo.Cid = request.ToRoomInfo.Cid;
        }
        var user = request.UserInfo ?? new PBUserInfo();
        user.UserId = request.UserId;
        snapshot.AgoraInfos.Add(new PBAgoraChannelInfo { Name = snapshot.RoomInfo.ChannelName, Token = ServerToken.Make("rtc:" + snapshot.RoomInfo.ChannelName + ":" + user.UserId) });
        lock (_rooms)
        {
            if (!_rooms.TryGetValue(roomId, out Room room)) _rooms[roomId] = room = new Room();
            int seat = room.Seats.FirstOrDefault(s => s.Value.UserId == user.UserId).Key;
            if (seat == 0 && request.SeatId > 0 && !room.Seats.ContainsKey(request.SeatId)) seat = request.SeatId;
            if (seat == 0) seat = Enumerable.Range(1, MaxPlayer).FirstOrDefault(s => !room.Seats.ContainsKey(s));
            if (seat > 0) room.Seats[seat] = user;
            if (room.Owner == 0) room.Owner = user.UserId;
            snapshot.Sid = seat;
            foreach (var taken in room.Seats)
                snapshot.SeatInfos.Add(new PBSeatInfo { SeatNo = taken.Key, UserInfo = taken.Value, Online = true, RoomOwner = taken.Value.UserId == room.Owner });
        }
        return snapshot;
    }

    private static SCAuth Auth(CSAuth request, short sid)
    {
        return new SCAuth { Result = 0, Sid = sid, SnapShot = new SCSnapshotData() };
    }

    /// <summary>Pushes a message to every connected client; its sends go on without the caller's
    /// thread, which waits for them.</summary>
    public void Send(int id, IMessage message)
    {
        WebSocket[] clients;
        lock (_clients) clients = _clients.ToArray();
        foreach (WebSocket socket in clients) SendTo(socket, id, message).Wait();
    }

    private async Task SendTo(WebSocket socket, int id, IMessage message)
    {
        byte[] body = message.ToByteArray();
        byte[] frame = new byte[4 + body.Length];
        BitConverter.GetBytes(id).CopyTo(frame, 0);
        body.CopyTo(frame, 4);
        await _sendLock.WaitAsync().ConfigureAwait(false);
        try { await socket.SendAsync(frame, WebSocketMessageType.Binary, true, _stop.Token).ConfigureAwait(false); }
        finally { _sendLock.Release(); }
    }

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
    }

    /// <summary>Runs on the port of app.txt's WolfKillHost (ws://127.0.0.1:PORT/...) until stopped.</summary>
    public static void Main(string[] args)
    {
        int port = 16002;
        string app = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "../../../../../start/StreamingAssets/app.txt");
        if (File.Exists(app))
        {
            foreach (string line in File.ReadAllLines(app))
            {
                if (line.StartsWith("WolfKillHost=") && Uri.TryCreate(line.Substring(13).Trim(), UriKind.Absolute, out Uri uri))
                    port = uri.Port;
            }
        }
        using var server = new WolfKillServer(port).Start();
        Console.WriteLine("WolfKill server stand-in on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
