/*
 * A static message bus that keeps a set of Action<object> callbacks for each MsgId. OnMessage
 * turns the numeric id into a MsgId and asks MsgPool.GetMsg to decode the bytes into an object. It
 * then passes that object to every callback registered for the id. Clear drops the whole table;
 * the next RegisterListener builds it again.
 */
using System;
using System.Collections.Generic;

namespace WolfKill
{
public static class MsgHandler
{
    /// <summary>
    /// Because each entry is a HashSet, registering the same method twice for one id keeps a single
    /// entry, and UnRegisterListener with that same method removes it.
    /// </summary>
    private static Dictionary<MsgId, HashSet<Action<object>>> _msgListener;

    public static void RegisterListener(MsgId id, Action<object> action)
    {
        // Created lazily, so RegisterListener also works after Clear has set this back to null.
        if (_msgListener == null)
            _msgListener = new Dictionary<MsgId, HashSet<Action<object>>>();

        if (_msgListener.TryGetValue(id, out var hashSet))
        {
            hashSet.Add(action);
        }
        else
        {
            _msgListener.Add(id, new HashSet<Action<object>>() { action });
        }
    }

    ///<summary> 注销 消息 监听者
    ///</summary>
    public static void UnRegisterListener(MsgId id, Action<object> action)
    {
        if (_msgListener == null)
            return;

        // Unknown ids and callbacks that were never registered are ignored, and an emptied set
        // stays in the dictionary.
        if (_msgListener.TryGetValue(id, out var hashSet))
        {
            hashSet.Remove(action);
        }
    }

    public static void OnMessage(int id, byte[] data)
    {
        if (Enum.TryParse(id.ToString(), out MsgId outId))
        {
            object pb = MsgPool.GetMsg(id, data);
            // Listeners are called only when the pool returned an object and someone is registered
            // for the id.
            if (pb != null && _msgListener != null && _msgListener.ContainsKey(outId))
            {
                HashSet<Action<object>> listeners = _msgListener[outId];
                try
                {
                    foreach (Action<object> msgListener in listeners)
                    {
                        if (msgListener != null)
                            msgListener(pb);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // The exception is rethrown after printing, so the remaining listeners in the
                    // set do not run for this message.
                    throw;
                }
            }
        }
        else
        {
            Debugger.LogError(string.Format("Can Not Find MsgID : {0}", id));
        }
    }

    public static void Clear()
    {
        _msgListener?.Clear();
        _msgListener = null;
    }
}
}
