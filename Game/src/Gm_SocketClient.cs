using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;

/// <summary>
/// NetworkManager's TCP link to the game server. Messages go out as NetMsg frames them (4-byte
/// payload length, 4-byte ID, payload, in BitConverter order); frames read back the same way
/// become RecvMsg events that NetworkManager's Update hands to Hall. Connecting sets the status
/// to OK; a link lost while open sets WaitReconnect.
/// </summary>
public class Gm_SocketClient
{
    private const int HeadLength = 8;
    private const int MaxFrameLength = 1024 * 1024;

    private TcpClient _client;
    private NetworkStream _stream;
    private volatile bool _closed;

    public void Init()
    {
        _closed = false;
    }

    public async void ConnectServer(string host, int port)
    {
        var client = new TcpClient { NoDelay = true };
        _client = client;
        try
        {
            await client.ConnectAsync(host, port);
        }
        catch (Exception e)
        {
            Debugger.LogWarning("<Gm_SocketClient> connect " + host + ":" + port + " failed: " + e.Message, LogChannel.Network);
            client.Dispose();
            return;
        }
        if (_closed || client != _client)
        {
            client.Dispose();
            return;
        }
        _stream = client.GetStream();
        NetworkManager.instance.netStatus = NetStatus.OK;
        _ = Task.Run(() => ReadLoop(client, _stream));
    }

    private async Task ReadLoop(TcpClient client, NetworkStream stream)
    {
        var head = new byte[HeadLength];
        try
        {
            while (!_closed)
            {
                if (!await ReadExactly(stream, head, HeadLength)) break;
                int length = NetUtils.GetBufferInt(head, 0);
                if (length < 0 || length > MaxFrameLength)
                    throw new InvalidDataException("frame length " + length);
                var payload = new byte[length];
                if (!await ReadExactly(stream, payload, length)) break;
                var msg = new RecvMsg { ID = NetUtils.GetBufferInt(head, 4), Ln = length, m_Bts = payload };
                NetworkManager.instance.AddEvent(msg);
            }
        }
        catch (Exception e)
        {
            if (!_closed) Debugger.LogWarning("<Gm_SocketClient> " + e.Message, LogChannel.Network);
        }
        if (!_closed && client == _client)
        {
            NetworkManager.instance.netStatus = NetStatus.WaitReconnect;
        }
    }

    private static async Task<bool> ReadExactly(NetworkStream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = await stream.ReadAsync(buffer, read, count - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    /// <summary>
    /// Writes a frame made by NetMsg; cid and sid number the message for the log only.
    /// </summary>
    public void WriteMessage(int id, byte[] frame, int cid, int sid)
    {
        var stream = _stream;
        if (stream == null || _closed) return;
        try
        {
            lock (this)
            {
                stream.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception e)
        {
            Debugger.LogWarning("<Gm_SocketClient> send " + id + " (" + cid + "/" + sid + ") failed: " + e.Message, LogChannel.Network);
        }
    }

    public void Close()
    {
        _closed = true;
        _stream = null;
        _client?.Dispose();
        _client = null;
    }
}
