/*
 * Keeps four static tables that map an integer message ID to a list of callbacks, and passes
 * incoming messages to them. The four kinds are plain strings, network responses and raw TCP
 * buffers, with responses split into a common group and a room group by NetResponse.IsCommon.
 * Callers register with the Add methods and unregister with the Del methods. Each Do method looks
 * up the ID and invokes the listeners registered at that moment. All state lives in static fields
 * shared by every caller.
 */
using System;
using System.Collections.Generic;
using Selrevio;

/// <summary>
/// 消息转发
/// </summary>
public class AMessageProcess
{
    /// <summary>
    /// An ID keeps its key with an empty list after its last listener is removed; the Do methods
    /// treat an empty list the same as a missing ID.
    /// </summary>
    public static Dictionary<int, List<Action<string>>> m_FuncDicStr = new Dictionary<int, List<Action<string>>>();
    public static Dictionary<int, List<Action<NetResponse>>> m_FuncDicNet = new Dictionary<int, List<Action<NetResponse>>>();
    /// <summary>
    /// Holds listeners for responses whose IsCommon is true; m_FuncDicNet only receives the
    /// responses where it is false.
    /// </summary>
    public static Dictionary<int, List<Action<NetResponse>>> m_FuncDicNetCommon = new Dictionary<int, List<Action<NetResponse>>>();
    public static Dictionary<int, List<Action<object>>> m_FuncDicTcp = new Dictionary<int, List<Action<object>>>();

    public static void AddMessageListenerStr(int ID, Action<string> F)
    {
        if (!m_FuncDicStr.ContainsKey(ID))
        {
            m_FuncDicStr[ID] = new List<Action<string>>();
        }
        // Removing before adding keeps each delegate at most once per ID. Registering the same
        // method twice leaves one entry, moved to the end of the list, so it is called once per
        // message.
        m_FuncDicStr[ID].Remove(F);
        m_FuncDicStr[ID].Add(F);
    }
    public static void DelMessageListenerStr(int ID, Action<string> F)
    {
        // Unknown IDs are ignored, and removing a delegate that was never added changes nothing.
        if (m_FuncDicStr.ContainsKey(ID))
        {
            m_FuncDicStr[ID].Remove(F);
        }
    }

    public static void AddMessageListenerNet(int ID, Action<NetResponse> F)
    {
        if (!m_FuncDicNet.ContainsKey(ID))
        {
            m_FuncDicNet[ID] = new List<Action<NetResponse>>();
        }
        m_FuncDicNet[ID].Remove(F);
        m_FuncDicNet[ID].Add(F);
    }
    public static void DelMessageListenerNet(int ID, Action<NetResponse> F)
    {
        if (m_FuncDicNet.ContainsKey(ID))
        {
            m_FuncDicNet[ID].Remove(F);
        }
    }
    public static void AddMessageListenerNetOfCommon(int ID, Action<NetResponse> F)
    {
        if (!m_FuncDicNetCommon.ContainsKey(ID))
        {
            m_FuncDicNetCommon[ID] = new List<Action<NetResponse>>();
        }
        m_FuncDicNetCommon[ID].Remove(F);
        m_FuncDicNetCommon[ID].Add(F);
    }
    public static void DelMessageListenerNetOfCommon(int ID, Action<NetResponse> F)
    {
        if (m_FuncDicNetCommon.ContainsKey(ID))
        {
            m_FuncDicNetCommon[ID].Remove(F);
        }
    }

    public static void AddMessageListenerTcp(int ID, Action<object> F)
    {
        if (!m_FuncDicTcp.ContainsKey(ID))
        {
            m_FuncDicTcp[ID] = new List<Action<object>>();
        }
        m_FuncDicTcp[ID].Remove(F);
        m_FuncDicTcp[ID].Add(F);
    }
    public static void DelMessageListenerTcp(int ID, Action<object> F)
    {
        if (m_FuncDicTcp.ContainsKey(ID))
        {
            m_FuncDicTcp[ID].Remove(F);
        }
    }

    public static void DoMessageStr(int id, string msg)
    {
        // A null string is dropped before lookup, so string listeners never receive null.
        if (msg == null) return;
        if (m_FuncDicStr.TryGetValue(id, out var funList))
        {
            // The array snapshot lets a listener add or remove listeners for this ID during
            // dispatch without changing which callbacks run this time.
            var count = funList?.Count ?? 0;
            if (count == 0) return;
            var listeners = funList.ToArray();
            for (int i = 0; i < count; i++)
            {
                // Null entries are skipped; an exception thrown by one listener stops the
                // remaining listeners for this message.
                listeners[i]?.Invoke(msg);
            }
        }
    }

    public static void DoMessageNet(int id, NetResponse msg)
    {
        if (msg == null) return;
        // Routing example: a response with IsCommon true for ID 5 reaches only callbacks added
        // through AddMessageListenerNetOfCommon(5, ...), never those added through
        // AddMessageListenerNet(5, ...).
        if (msg.IsCommon)
        {
            DoMessageNetOfCommon(id, msg);
            return;
        }
        DoMessageNetOfRoom(id, msg);
    }
    static void DoMessageNetOfRoom(int id, NetResponse msg)
    {
        if (m_FuncDicNet.TryGetValue(id, out var funList))
        {
            var count = funList?.Count ?? 0;
            if (count == 0) return;
            var listeners = funList.ToArray();
            for (int i = 0; i < count; i++)
            {
                listeners[i]?.Invoke(msg);
            }
        }
    }
    static void DoMessageNetOfCommon(int id, NetResponse msg)
    {
        if (m_FuncDicNetCommon.TryGetValue(id, out var funList))
        {
            var count = funList?.Count ?? 0;
            if (count == 0) return;
            var listeners = funList.ToArray();
            for (int i = 0; i < count; i++)
            {
                listeners[i]?.Invoke(msg);
            }
        }
    }

    /// <summary>
    /// The byte buffer is passed to each listener unchanged, as an object; unlike the string and
    /// response paths, there is no null check here.
    /// </summary>
    public static void DoMessageTcp(int id, byte[] msgbuffer)
    {
        if (m_FuncDicTcp.TryGetValue(id, out var funList))
        {
            var count = funList?.Count ?? 0;
            if (count == 0) return;
            var listeners = funList.ToArray();
            for (int i = 0; i < count; i++)
            {
                listeners[i]?.Invoke(msgbuffer);
            }
        }
    }
}
