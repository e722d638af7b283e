// Stand-in of the hall's game server. The real server is not rebuilt: this one listens on
// 127.0.0.1 and answers, by path, the calls the hall's login (the phone login, first page, room
// socket token), IM token, announcements and shop make, and those that load the user and its
// home page (HallHome.cs); given a folder, the update server's paths too (UpdateFolder). A user's
// call made signed out is refused (HallLogin.cs). Any purchase is answered unpaid; any other path
// gets 404, which the hall's HTTP helper reads as an empty reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public sealed partial class HallServer : IDisposable
{
    public const string PassportCookie = "Selrevio_Passport";

    private readonly HttpListener _listener = new HttpListener();
    private readonly Thread _thread;

    /// <summary>The base address, e.g. "http://127.0.0.1:17000".</summary>
    public string Url { get; }

    /// <summary>The hall's socket server the room calls and the socket token send the client to.</summary>
    public RoomSocketServer Sockets { get; set; }

    /// <summary>The folder the update server's stand-in hands out (UpdateFolder); none: 404.</summary>
    public string UpdateDir { get; set; }

    /// <summary>The users the server holds.</summary>
    public HallUsers Users { get; }

    /// <summary>A server on port whose users start on the first page numbered page (0 home).</summary>
    public HallServer(int port, int page = 0)
    {
        Users = new HallUsers(page);
        Url = "http://127.0.0.1:" + port;
        _listener.Prefixes.Add(Url + "/");
        _listener.Start();
        _thread = new Thread(Serve) { IsBackground = true, Name = "HallServer" };
        _thread.Start();
    }

    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 17000;
        // A folder among the arguments is the update server's: HallServer 17000 [17001] [page] [folder].
        using var server = new HallServer(port, args.Length > 2 && int.TryParse(args[2], out int page) ? page : 0)
        {
            Sockets = new RoomSocketServer(args.Length > 1 && int.TryParse(args[1], out int socket) ? socket : port + 1),
            UpdateDir = Array.Find(args, Directory.Exists),
        };
        server.Sockets.AddRoom(1001, 1, "聊天室");
        Console.WriteLine("HallServer on " + server.Url + ", its socket server on wss://127.0.0.1:" + server.Sockets.Port + " (room 1001)");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    private void Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = _listener.GetContext(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            try { Answer(ctx); }
            catch (Exception e) { Console.Error.WriteLine("HallServer: " + e.Message); }
            finally { ctx.Response.Close(); }
        }
    }

    private void Answer(HttpListenerContext ctx)
    {
        var req = ctx.Request;
        var query = HttpUtility.ParseQueryString(req.Url.Query);
        if (req.HasEntityBody)
        {
            using var reader = new StreamReader(req.InputStream, Encoding.UTF8);
            var form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            foreach (string key in form) query[key] = form[key];
        }
        string path = req.Url.AbsolutePath;
        HallUser user = UserOf(req);
        object body = SignIn(path, query, user, ctx.Response) ?? Home(path, query, user);
        if (body == null) switch (path)
        {
            case "/Index/twStartupJump":
                body = FirstPage(user, query);
                break;
            case "/Api/getSocToken":
                var (time, token) = Sockets.Issue(user.Uid, 0);
                body = new { error = 0, data = new { server_url = "127.0.0.1", server_port = Sockets.Port, uid = user.Uid, time, token, ver = 1, multi = 0 } };
                break;
            case "/Agora/appv2info":
                body = Sockets.RoomInfo(user.Uid, user.Name, Int(query["channel"], 0));
                break;
            case "/chat/getChatv2":
                body = Sockets.Chat(Int(query["cid"], 0), Int(query["limit"], 20));
                break;
            case "/Netease/login":
                string account = req.Headers["userid"];
                body = string.IsNullOrEmpty(account)
                    ? new { error = 1, appkey = "", token = "" }
                    : new { error = 0, appkey = "local", token = ServerToken.Make("nim:" + account) };
                break;
            case "/article/list":
                // No announcement is published on this machine: the page asked for, empty.
                body = new
                {
                    error = 0,
                    data = new { list = new object[0], typeList = new object[0], page = Int(query["page"], 1), limit = Int(query["limit"], 20), maxPage = 0, totalPage = 0 },
                };
                break;
            case "/shop/buyV2":
            case "/shop/buyV2Give":
            case "/shop/buyCoins":
                body = new { error = 2, error_msg = "余额不足" };
                break;
            default:
                if (!UpdateFolder.Answer(ctx, UpdateDir)) ctx.Response.StatusCode = 404;
                return;
        }
        byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(body);
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>The user whose passport cookie the request carries, or null when it is signed out.</summary>
    public HallUser UserOf(HttpListenerRequest request) => Users.ByPassport(request.Cookies[PassportCookie]?.Value);

    private static int Int(string text, int fallback) => int.TryParse(text, out var n) ? n : fallback;

    public void Dispose()
    {
        _listener.Stop();
        _listener.Close();
        Sockets?.Dispose();
    }
}
