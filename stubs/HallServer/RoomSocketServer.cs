// Stand-in of the hall's socket server (the game's server is not rebuilt), written from the
// client's NetManager, CommonSocketMgr, TW_LoginMod and TW_RoomMod: WebSockets over TLS on
// 127.0.0.1 (the client builds a wss:// address; the certificate is made here at start), JSON
// frames in as {"type": event, "data": ...} and out in NetResponse's form. One port takes both
// the common and the room connections: the token of the login says which, as the hall server
// issued it (getSocToken for the common one, the room info call for a room). The server holds
// its rooms, who is in each and who sits where, and answers login, initlist's seat list,
// setwheat (take or leave a seat), setorder (apply for a seat or drop an application) and a
// chat text from that state, sending to every client of the room; the hall server's room info,
// chat history and home room list calls answer from the same rooms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public sealed class RoomSocketServer : IDisposable
{
    /// <summary>The seats of a room: 2 is the host's, 3 to 10 the others'.</summary>
    const int HostSeat = 2, LastSeat = 10, SeatCount = LastSeat - HostSeat + 1;
    /// <summary>The client's message ids (Selrevio.Enum.MsgType).</summary>
    const int Error = -2, Login = 0, WheatList = 1, ApplyWheat = 5, SetChannel = 33, Msg36 = 36;
    /// <summary>SetChannel's kind for a user entering the room, Msg36's for a chat text.</summary>
    const int ChatEnter = 4, ChatText = 1;

    public sealed class Room
    {
        public int Cid, Typeid;
        public string Title, Desc;
        /// <summary>The room's voice channel.</summary>
        public string Channel => "room" + Cid;
        public readonly SortedDictionary<int, int> Seats = new SortedDictionary<int, int>();
        public readonly List<int> Applicants = new List<int>();
        /// <summary>The room's chat texts, oldest first, as the history call lists them.</summary>
        public readonly List<JsonObject> Texts = new List<JsonObject>();
        internal readonly List<Client> Clients = new List<Client>();
    }

    sealed class Ticket
    {
        public int Uid, Time, Cid;
    }

    internal sealed class Client
    {
        public WebSocket Socket;
        public Task Sending = Task.CompletedTask;
        public int Uid;
        public Room Room;
    }

    readonly TcpListener _listener;
    readonly X509Certificate2 _certificate = MakeCertificate();
    readonly object _lock = new object();
    readonly Dictionary<string, Ticket> _tickets = new Dictionary<string, Ticket>();
    readonly Dictionary<int, Room> _rooms = new Dictionary<int, Room>();
    readonly Dictionary<int, string> _names = new Dictionary<int, string>();
    readonly List<Client> _clients = new List<Client>();

    public int Port { get; }

    public RoomSocketServer(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = port;
        _ = Accept();
    }

    /// <summary>Adds a room the server holds.</summary>
    public Room AddRoom(int cid, int typeid, string title)
    {
        var room = new Room { Cid = cid, Typeid = typeid, Title = title, Desc = "欢迎来到" + title };
        lock (_lock) _rooms[cid] = room;
        return room;
    }

    /// <summary>Issues a login for uid: to the common connection (cid 0) or to a room. The
    /// token names the login; the socket's login must bring back the same uid and time.</summary>
    public (int time, string token) Issue(int uid, int cid)
    {
        var ticket = new Ticket { Uid = uid, Time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), Cid = cid };
        string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        lock (_lock) _tickets[token] = ticket;
        return (ticket.Time, token);
    }

    /// <summary>The room info call's answer for uid: the room, its voice channel's key for uid and
    /// a login to it, or error 10 (no such channel) for a room the server does not hold.</summary>
    public object RoomInfo(int uid, string nickname, int cid)
    {
        Room room;
        lock (_lock)
        {
            _rooms.TryGetValue(cid, out room);
            if (nickname != null) _names[uid] = nickname;
        }
        if (room == null) return new { error = 10, error_msg = "无效的频道 ID" };
        var (time, token) = Issue(uid, cid);
        return new
        {
            error = 0,
            data = new
            {
                cid = room.Cid, typeid = room.Typeid, title = room.Title, desc = room.Desc,
                channel = room.Channel, channel_key = ServerToken.Make("rtc:" + room.Channel + ":" + uid), uid, time, socket_token = token,
                socket_domain = "127.0.0.1", socket_port = Port, seats = SeatCount,
            },
        };
    }

    /// <summary>The rooms as the home page lists them (data_type 1: entered by id), each with its
    /// title and its taken seats of all.</summary>
    public object Rooms()
    {
        lock (_lock)
        {
            return _rooms.Values.Select(room => new
            {
                id = room.Cid, cid = room.Cid, typeid = room.Typeid, title = room.Title, channel = room.Channel, data_type = 1,
                number = room.Seats.Count, fleet_num = SeatCount,
            }).ToList();
        }
    }

    /// <summary>The chat history call's answer: the room's last limit texts, oldest first.</summary>
    public object Chat(int cid, int limit)
    {
        lock (_lock)
        {
            if (!_rooms.TryGetValue(cid, out var room)) return new { error = 10, error_msg = "无效的频道 ID" };
            return new { error = 0, data = room.Texts.Skip(Math.Max(0, room.Texts.Count - limit)).Select(t => t.DeepClone()).ToList() };
        }
    }

    async Task Accept()
    {
        while (true)
        {
            TcpClient tcp;
            try { tcp = await _listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Serve(tcp);
        }
    }

    async Task Serve(TcpClient tcp)
    {
        var client = new Client();
        try
        {
            using (tcp)
            using (var tls = new SslStream(tcp.GetStream()))
            {
                await tls.AuthenticateAsServerAsync(_certificate);
                if (!await WebSocketHandshake.Answer(tls)) return;
                client.Socket = WebSocket.CreateFromStream(tls, new WebSocketCreationOptions { IsServer = true });
                lock (_lock) _clients.Add(client);
                var buffer = new byte[16 * 1024];
                var text = new MemoryStream();
                while (client.Socket.State == WebSocketState.Open)
                {
                    var result = await client.Socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close) break;
                    text.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage) continue;
                    string json = Encoding.UTF8.GetString(text.ToArray());
                    text.SetLength(0);
                    try { Handle(client, JsonNode.Parse(json) as JsonObject); }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("RoomSocketServer: " + e.Message);
                    }
                }
            }
        }
        catch (Exception e) when (e is IOException || e is WebSocketException || e is System.Security.Authentication.AuthenticationException)
        {
        }
        Leave(client);
        lock (_lock) _clients.Remove(client);
    }

    void Handle(Client client, JsonObject frame)
    {
        string type = (string)frame?["type"];
        var data = frame?["data"] as JsonObject;
        if (type == null || data == null) return;
        lock (_lock)
        {
            if (type == "login")
            {
                LogIn(client, data);
                return;
            }
            var room = client.Room;
            if (room == null) return;
            switch (type)
            {
                case "initlist":
                    if (data["list"] is JsonArray list && list.Any(n => (string)n == "wheatlist")) Send(client, SeatList(room));
                    break;
                case "setwheat":
                    int toUid = (int)data["toUid"], pos = (int)data["pos"];
                    foreach (var seat in room.Seats.Where(s => s.Value == toUid).ToList()) room.Seats.Remove(seat.Key);
                    if ((int)data["operTp"] == 0)
                    {
                        if (pos < HostSeat || pos > LastSeat || room.Seats.ContainsKey(pos))
                            pos = Enumerable.Range(HostSeat + 1, LastSeat - HostSeat).FirstOrDefault(p => !room.Seats.ContainsKey(p));
                        if (pos != 0) room.Seats[pos] = toUid;
                        if (room.Applicants.Remove(toUid)) SendAll(room, ApplyList(room));
                    }
                    SendAll(room, SeatList(room));
                    break;
                case "setorder":
                    int applicant = (int)data["to_uid"];
                    room.Applicants.Remove(applicant);
                    if ((int)data["operTp"] == 0 && !room.Seats.ContainsValue(applicant)) room.Applicants.Add(applicant);
                    SendAll(room, ApplyList(room));
                    break;
                case "message":
                    var message = JsonNode.Parse((string)data["data"]) as JsonObject;
                    if (message == null || (int?)message["mode"] != 1) break;
                    // The sender's user info as it sent it, under the uid it logged in as.
                    var userinfo = message["uid"] is JsonObject info ? (JsonObject)info.DeepClone() : new JsonObject();
                    userinfo["uid"] = client.Uid;
                    userinfo["nickname"] ??= Name(client.Uid);
                    room.Texts.Add(new JsonObject { ["typeid"] = ChatText, ["uid"] = client.Uid, ["ctime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["userinfo"] = userinfo.DeepClone(), ["message"] = (string)message["content"] });
                    SendAll(room, Frame(Msg36, room, client.Uid, new { type = ChatText, message = (string)message["content"], userinfo }));
                    break;
            }
        }
    }

    void LogIn(Client client, JsonObject data)
    {
        string token = (string)data["token"];
        if (token == null || !_tickets.TryGetValue(token, out var ticket) || ticket.Uid != (int)data["uid"] || ticket.Time != (int)data["time"]
            || (ticket.Cid != 0 && !_rooms.ContainsKey(ticket.Cid)))
        {
            Send(client, new { typeid = Error, error = 1, error_msg = "token 不存在" }, close: true);
            return;
        }
        Leave(client);
        client.Uid = ticket.Uid;
        if (ticket.Cid == 0)
        {
            Send(client, new { typeid = Login, error = 0 });
            return;
        }
        var room = client.Room = _rooms[ticket.Cid];
        var enter = Frame(SetChannel, room, client.Uid, new { uid = client.Uid, nickname = Name(client.Uid), avatar = "" }, ChatEnter);
        SendAll(room, enter);
        room.Clients.Add(client);
        Send(client, Frame(Login, room, client.Uid, null));
    }

    /// <summary>Takes a client out of its room: its seat and application go, and the room hears
    /// of it.</summary>
    void Leave(Client client)
    {
        lock (_lock)
        {
            var room = client.Room;
            if (room == null) return;
            client.Room = null;
            room.Clients.Remove(client);
            if (room.Clients.Any(c => c.Uid == client.Uid)) return;
            if (room.Applicants.Remove(client.Uid)) SendAll(room, ApplyList(room));
            var held = room.Seats.Where(s => s.Value == client.Uid).Select(s => s.Key).ToList();
            foreach (int seat in held) room.Seats.Remove(seat);
            if (held.Count > 0) SendAll(room, SeatList(room));
        }
    }

    object SeatList(Room room) => Frame(WheatList, room, 0, room.Seats.Select(s => new
    {
        position = s.Key, uid = s.Value, nickname = Name(s.Value), avatar = "", owner = s.Key == HostSeat ? 1 : 0,
    }));

    object ApplyList(Room room) => Frame(ApplyWheat, room, 0, room.Applicants.Select(uid => new { uid, nickname = Name(uid), avatar = "" }));

    static object Frame(int typeid, Room room, int uid, object data, int type = 0) =>
        new { typeid, error = 0, type, cid = room.Cid, uid = uid.ToString(), data };

    string Name(int uid) => _names.TryGetValue(uid, out var name) ? name : "用户" + uid;

    void SendAll(Room room, object frame)
    {
        foreach (var client in room.Clients) Send(client, frame);
    }

    /// <summary>Sends frame to client after what was sent to it before; close ends the
    /// connection after it.</summary>
    static void Send(Client client, object frame, bool close = false)
    {
        byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(frame);
        var socket = client.Socket;
        client.Sending = client.Sending.ContinueWith(async _ =>
        {
            try
            {
                await socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
                if (close) await socket.CloseOutputAsync(WebSocketCloseStatus.PolicyViolation, "", CancellationToken.None);
            }
            catch (Exception e) when (e is IOException || e is WebSocketException || e is ObjectDisposedException)
            {
            }
        }).Unwrap();
    }

    /// <summary>A self-signed certificate for 127.0.0.1, made at start (the client accepts it on
    /// this machine's loopback only).</summary>
    static X509Certificate2 MakeCertificate()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
    }

    public void Dispose()
    {
        _listener.Stop();
        lock (_lock)
        {
            foreach (var client in _clients) client.Socket.Abort();
        }
    }
}
