/*
 * Drives KCPSocket against a plain UdpClient peer that reads and writes the same segment layout.
 * Segment builds the 17-byte header the peer sends, and the test checks the header of what the
 * socket sends. The order is: one send, a timed resend through Update, then delivery checks on
 * out-of-order and duplicate input.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>KCPSocket's link against a peer on 127.0.0.1 that speaks its segments.</summary>
public class GameKcpTests
{
    /// <summary>
    /// Header layout: conv at 0, cmd at 4, sn at 5, una at 9, payload length at 13, then the
    /// payload from byte 17.
    /// </summary>
    static byte[] Segment(uint conv, byte cmd, uint sn, uint una, byte[] data)
    {
        var p = new byte[17 + data.Length];
        BitConverter.GetBytes(conv).CopyTo(p, 0);
        p[4] = cmd;
        BitConverter.GetBytes(sn).CopyTo(p, 5);
        BitConverter.GetBytes(una).CopyTo(p, 9);
        BitConverter.GetBytes(data.Length).CopyTo(p, 13);
        data.CopyTo(p, 17);
        return p;
    }

    [Fact]
    public void MessagesArriveOnceInOrderAndUnackedOnesAreSentAgain()
    {
        using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            // A missing segment makes Receive throw after three seconds instead of hanging the
            // test.
            peer.Client.ReceiveTimeout = 3000;
            int port = ((IPEndPoint)peer.Client.LocalEndPoint).Port;
            var socket = new KCPSocket("127.0.0.1", port, 7);
            var got = new List<string>();
            // got is locked both here and where it is read.
            socket.AddReceiveListener((buf, size) => { lock (got) got.Add(Encoding.UTF8.GetString(buf, 0, size)); });
            try
            {
                Assert.True(socket.SendTo("hello"));
                IPEndPoint from = null;
                byte[] first = peer.Receive(ref from);
                Assert.Equal(7u, BitConverter.ToUInt32(first, 0));
                Assert.Equal("hello", Encoding.UTF8.GetString(first, 17, first.Length - 17));

                // Not acknowledged: the link sends it again once its time is up.
                Thread.Sleep(450);
                socket.Update();
                byte[] again = peer.Receive(ref from);
                // The resend is byte for byte the first segment, header included.
                Assert.Equal(first, again);

                // Out of order, repeated, and of another conv: delivered once, in order.
                peer.Send(Segment(7, 81, 1, 1, Encoding.UTF8.GetBytes("b")), 18, from);
                // Each datagram is 18 bytes: the 17-byte header and a one-byte payload.
                peer.Send(Segment(9, 81, 0, 1, Encoding.UTF8.GetBytes("x")), 18, from);
                peer.Send(Segment(7, 81, 0, 1, Encoding.UTF8.GetBytes("a")), 18, from);
                peer.Send(Segment(7, 81, 0, 1, Encoding.UTF8.GetBytes("a")), 18, from);
                // Polls for up to about two seconds; the extra 100 ms after it lets a duplicate
                // delivery show up.
                for (int i = 0; i < 100 && got.Count < 2; i++) Thread.Sleep(20);
                Thread.Sleep(100);
                lock (got) Assert.Equal(new[] { "a", "b" }, got);
            }
            finally
            {
                socket.Dispose();
            }
        }
    }
}
