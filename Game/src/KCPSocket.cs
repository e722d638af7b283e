/*
 * Runs a UDP socket for a KCP session with one server. The constructor creates the socket and a
 * KCPProxy bound to the server endpoint, then starts a background thread that pulls datagrams and
 * hands them to the proxy. Sending and listener registration pass straight through to the proxy,
 * and Update must be called regularly to feed it a millisecond clock. Dispose clears the running
 * flag that the receive loop polls, interrupts the thread, disposes the proxy, then shuts down and
 * closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class KCPSocket
{
    private Socket m_SystemSocket = null;
    private IPEndPoint m_LocalEndPoint;
    private AddressFamily m_AddrFamily;
    private Thread m_ThreadRecv;
    private KCPProxy m_KcpProxy;
    private KCPReceiveListener m_AnyEPListener;
    
    private static readonly DateTime UTCTimeBegin = new DateTime(1970, 1, 1);
    public static IPEndPoint IPEP_Any = new IPEndPoint(IPAddress.Any,0);
    public static IPEndPoint IPEP_IPv6Any = new IPEndPoint(IPAddress.IPv6Any, 0);

    public delegate void KCPReceiveListener(byte[] buff,int size);

    /// <summary>
    /// Returns the wildcard endpoint for the family. Port 0 reuses the shared static instances
    /// instead of allocating, and any family other than IPv4 or IPv6 gives null.
    /// </summary>
    public static IPEndPoint GetIPEndPointAny(AddressFamily family,int port)
    {
        if (family == AddressFamily.InterNetwork)
        {
            if (port == 0)
            {
                return IPEP_Any;
            }
            return new IPEndPoint(IPAddress.Any, port);
        }
        else if (family == AddressFamily.InterNetworkV6)
        {
            if (port == 0)
            {
                return IPEP_IPv6Any;
            }
            return new IPEndPoint(IPAddress.IPv6Any, port);
        }
        return null;
    }
    /// <summary>
    /// True when any address returned for ip is IPv4. In the constructor ip has already parsed as
    /// an address literal, so GetHostAddresses returns that address without a name lookup, and the
    /// result picks the socket family.
    /// </summary>
    private bool IsIPV4(string ip)
    {
        IPAddress[] _ipAddress = Dns.GetHostAddresses(ip);
        foreach (IPAddress _ip in _ipAddress)
        {
            if (_ip.AddressFamily == AddressFamily.InterNetwork)
            {
                return true;
            }
        }

        return false;
    }

    // Get current timestamp in milliseconds
    public static UInt32 GetClockMS()
    {
        // Milliseconds since the Unix epoch, kept to the low 32 bits, so the value wraps to 0
        // about every 49.7 days (2^32 ms); for example, an elapsed 4294967396 ms yields 100.
        return (UInt32)(Convert.ToInt64(DateTime.UtcNow.Subtract(UTCTimeBegin).TotalMilliseconds) & 0xffffffff);
    }
    private bool m_IsRunning = false;
    /// <summary>
    /// Reused for every datagram, so each DoReceive overwrites the bytes the proxy was given the
    /// previous time.
    /// </summary>
    private byte[] m_RecvBufferTemp = new byte[4096];
    private uint m_KcpKey = 0;
    
    public KCPSocket(string ip, int port,uint kcpKey)
    {
        IPAddress address;
        // If ip is not an address literal, the error is logged and construction stops here, with
        // socket, proxy and thread left null; SendTo, Update and the listener methods then do
        // nothing because they check the proxy.
        if(!IPAddress.TryParse(ip,out address))
        {
            Debugger.LogError("ip address is Error");
            return;
        }       
        m_AddrFamily = IsIPV4(ip) ? AddressFamily.InterNetwork : AddressFamily.InterNetworkV6;        
        
        m_KcpKey = kcpKey;
            
        m_SystemSocket = new Socket(m_AddrFamily, SocketType.Dgram, ProtocolType.Udp);

        IPEndPoint serverEp = new IPEndPoint(address, port);
        m_KcpProxy = new KCPProxy(kcpKey, serverEp, m_SystemSocket);
        // Must be true before the thread starts, or Thread_Recv would see false and exit at once.
        m_IsRunning = true;
        // Start Thread_Recv
        m_ThreadRecv = new Thread(Thread_Recv);
        m_ThreadRecv.IsBackground = true;
        m_ThreadRecv.Start();
    }
    

    public void Dispose()
    {
        // Cleared first so the receive loop stops at its next check.
        m_IsRunning = false;

        m_AnyEPListener = null;

        if (m_ThreadRecv != null)
        {
            m_ThreadRecv.Interrupt();
            m_ThreadRecv = null;
        }

        if (m_KcpProxy != null)
        {
            m_KcpProxy.Dispose();
        }

        if (m_SystemSocket != null)
        {
            try
            {
                // Any exception from Shutdown is logged, so Close below still runs.
                m_SystemSocket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e)
            {
                Debugger.LogError("Close() " + e.Message+ e.StackTrace);
            }
            m_SystemSocket.Close();
            m_SystemSocket = null;
        }        
    }
    
    public int LocalPort
    {
        get { return (m_SystemSocket.LocalEndPoint as IPEndPoint).Port; }
    }

    public Socket SystemSocket
    {
        get { return m_SystemSocket; }
    }

    public bool EnableBroadcast
    {
        get { return m_SystemSocket.EnableBroadcast; }
        set { m_SystemSocket.EnableBroadcast = value; }
    }
    
    public bool SendTo(byte[] buffer,int size)
    {
        if (m_KcpProxy != null)
        {
            return m_KcpProxy.DoSend(buffer,size);
        }
        return false;
    }
    public bool SendTo(string message)
    {
        byte[] messageBytes = Encoding.UTF8.GetBytes(message);
        return SendTo(messageBytes,messageBytes.Length);
    }
    

    public void Update()
    {
        // Does nothing after Dispose or when construction stopped early, since m_IsRunning is
        // false in both cases.
        if (m_IsRunning)
        {
            UInt32 current = GetClockMS();
            if (m_KcpProxy != null)
            {
                m_KcpProxy.Update(current);
            }
        }
    }
    public void AddReceiveListener(KCPReceiveListener listener)
    {
        if (m_KcpProxy != null)
        {
            m_KcpProxy.AddReceiveListener(listener);
        }        
    }
    public void RemoveReceiveListener(KCPReceiveListener listener)
    {
        if (m_KcpProxy != null)
        {
            m_KcpProxy.RemoveReceiveListener(listener);
        }        
    }
    
    // Recv Thread
    private void Thread_Recv()
    {
        Debugger.Log("Thread_Recv() Begin ......");

        // Exceptions from DoReceive are logged and followed by a 10 ms pause before the next try,
        // so a persistent socket error does not spin the loop at full speed.
        while (m_IsRunning)
        {
            try
            {
                DoReceive();
            }
            catch (Exception ex)
            {
                Debugger.LogError("Thread_Recv() " + ex.Message + "\n" + ex.StackTrace);
                try
                {
                    Thread.Sleep(10);
                }
                catch (ThreadInterruptedException)
                {
                    // Dispose wakes the thread here; the loop then sees m_IsRunning false and ends.
                }
            }
        }
        Debugger.Log("Thread_Recv() End!");
    }
    
    // recv msg
    private void DoReceive()
    {
        // Returns at once when no data is queued, so ReceiveFrom below always has a datagram
        // ready; the loop then polls again immediately.
        if (m_SystemSocket.Available <= 0)
        {
            return;
        }

        EndPoint remoteIP = new IPEndPoint(IPAddress.Any, 0);
        // Reads one datagram into the shared buffer, and only its n bytes are passed to the proxy,
        // on this receive thread.
        int n = m_SystemSocket.ReceiveFrom(m_RecvBufferTemp, m_RecvBufferTemp.Length, SocketFlags.None ,ref remoteIP);
        if (n > 0)
        {
            if (m_KcpProxy != null)
            {
                m_KcpProxy.DoReceiveInThread(m_RecvBufferTemp, n);
            }
        }
     }

}
