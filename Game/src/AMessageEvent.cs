/*
 * Static message hub that keeps, per integer id, a list of listener delegates, with separate
 * registries per payload kind; only the string and object registries are used in this class. Add
 * registers a delegate at most once per id, Del unregisters it, and DoMessage sends a non-null
 * payload to every delegate listed for that id. Dispatch runs on a copy of the list, so listeners
 * may unsubscribe or subscribe from inside a callback.
 */
using System;
using System.Collections.Generic;
using Selrevio;
/// <summary>
/// 消息中心
/// 结合网络模块使用
/// </summary>
public class AMessageEvent
{
    public static Dictionary<int, List<Action<string>>> m_FuncDicStr = new Dictionary<int, List<Action<string>>>();
    public static Dictionary<int, List<Action<NetResponse>>> m_FuncDicNet = new Dictionary<int, List<Action<NetResponse>>>();
    public static Dictionary<int, List<Action<object>>> m_FuncDicTcp = new Dictionary<int, List<Action<object>>>();
    public static Dictionary<int, List<Action<object>>> m_FuncDicObject = new Dictionary<int, List<Action<object>>>();

    public static void AddMessageListenerStr(int ID, Action<string> F)
    {
        if (!m_FuncDicStr.ContainsKey(ID)) m_FuncDicStr[ID] = new List<System.Action<string>>();

        // Removing first keeps each delegate at most once per id. Re-adding an existing delegate
        // moves it to the end of the call order.
        m_FuncDicStr[ID].Remove(F);
        m_FuncDicStr[ID].Add(F);
    }
    public static void DelMessageListenerStr(int ID, Action<string> F)
    {
        if (m_FuncDicStr.ContainsKey(ID)) m_FuncDicStr[ID].Remove(F);
    }
    public static void DoMessageStr(int id, string msg)
    {
        // A null message is dropped and no listener runs.
        if(msg == null)
        {
            return;
        }
        List<Action<string>> valueList;
        if (m_FuncDicStr.TryGetValue(id, out valueList))
        {
            if (valueList != null)
            {
                // Callbacks run on a snapshot, so a listener that calls Del or Add during dispatch
                // does not break the loop. Listeners added this way are first called on the next
                // message. An exception in one listener stops the rest.
                List<Action<string>> valueList2 = new List<Action<string>>();
                foreach (var item in valueList)
                {
                    valueList2.Add(item);
                }
                foreach (Action<string> func in valueList2)
                {
                    func(msg);
                }
                valueList2.Clear();

                valueList = null;
                valueList2 = null;
            }
        }
    }

    public static void AddMessageListenerObj(int ID, Action<object> F)
    {
        if (!m_FuncDicObject.ContainsKey(ID)) m_FuncDicObject[ID] = new List<System.Action<object>>();

        m_FuncDicObject[ID].Remove(F);
        m_FuncDicObject[ID].Add(F);
    }
    public static void DelMessageListenerObj(int ID, Action<object> F)
    {
        if (m_FuncDicObject.ContainsKey(ID)) m_FuncDicObject[ID].Remove(F);
    }
    public static void DoMessageObj(int id, object msg)
    {
        if (msg == null)
        {
            return;
        }
        List<Action<object>> valueList;
        if (m_FuncDicObject.TryGetValue(id, out valueList))
        {
            if (valueList != null)
            {
                List<Action<object>> valueList2 = new List<Action<object>>();
                foreach (var item in valueList)
                {
                    valueList2.Add(item);
                }
                foreach (Action<object> func in valueList2)
                {
                    func(msg);
                }
                valueList2.Clear();

                valueList = null;
                valueList2 = null;
            }
        }
    }
}
