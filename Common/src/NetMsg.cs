/*
 * Frames outgoing messages: SendMsg puts an 8-byte header in front of the payload and hands the
 * result to NetworkManager.instance.Send. The header holds the payload length at offset 0 and the
 * message ID at offset 4.
 */
using System;
using Selrevio;


/// <summary>
/// 原生消息包装，提供C#通用API
/// </summary>
public class NetMsg
{
    public static object GetMsg(int id, byte[] buffer)
    {
        return null;
    }

    static int ms_sendIndex = 0;
    public static void SendMsg(int id, byte[] buffer)
    {
        var href = buffer;
        int length = 0;
        length = href.Length;
        // Example: a 10-byte payload gives an 18-byte frame, with the payload copied to bytes 8 to
        // 17.
        byte[] sendBuffer = new byte[length + 8];
        setBufferInt(sendBuffer, length, 0);
        setBufferInt(sendBuffer, id, 4);

        System.Array.Copy(href, 0, sendBuffer, 8, href.Length);

        NetworkManager.instance.Send(id, sendBuffer);
    }

    static void setBufferInt(byte[] buf, int value, int offset)
    {
        int newOffset = offset;

        byte[] valueBuf = BitConverter.GetBytes(value);
        for (int i = 0; i < valueBuf.Length; i++)
        {
            buf[newOffset++] = valueBuf[i];
        }
    }

    /// <summary>
    /// Reads four bytes most-significant first; bytes 00 00 01 02 give 258.
    /// </summary>
    static int getBufferInt(byte[] buf, int offset = 0)
    {
        int value1 = 0;
        for (int i = 0; i < 4; ++i)
        {
            int shift = (3 - i) * 8;
            int data = buf[i + offset];
            value1 += ((data) << shift);
        }
        return value1;
    }
}

/// <summary>
/// Maps the lowercase JSON keys type and data through Newtonsoft attributes; data stays untyped.
/// </summary>
public class MsgSocketResponse
{
    [Newtonsoft.Json.JsonProperty("type")]
    public string type { get; set; }

    [Newtonsoft.Json.JsonProperty("data")]
    public object data { get; set; }
}
