// Part of the server stand-ins (the WolfKill server's and the hall's socket server, which compiles
// this file too): the WebSocket opening handshake on a stream the server accepted.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

internal static class WebSocketHandshake
{
    /// <summary>The HTTP upgrade: reads the request head and answers 101 with the key's accept
    /// value; false when the stream ends, the head runs past 8 KiB or names no key.</summary>
    public static async Task<bool> Answer(Stream stream)
    {
        var head = new StringBuilder();
        var one = new byte[1];
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            if (await stream.ReadAsync(one, 0, 1) == 0 || head.Length > 8192) return false;
            head.Append((char)one[0]);
        }
        string key = null;
        foreach (string line in head.ToString().Split("\r\n"))
        {
            if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))
                key = line.Substring(line.IndexOf(':') + 1).Trim();
        }
        if (key == null) return false;
        string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n");
        await stream.WriteAsync(reply, 0, reply.Length);
        return true;
    }
}
