/*
 * Provides a named event bus and a generic object pool. LE_Event_Mgr maps each event name to a
 * pooled LE_Event that holds its handler list. AddEvent takes an LE_Event from LE_Pool when the
 * name is new, DelEvent returns it to the pool once its last handler is removed, and DispatchEvent
 * calls each handler with one argument. LE_Pool<T> is a per-type singleton that hands out
 * instances from a list it refills 100 at a time, calling Init when an instance is checked out and
 * Clear when it is returned through the LE_Pool_O base.
 */
using System.Collections;
using System.Collections.Generic;
public class LE_Event : LE_Pool_O
{
    private IList<EventFunction> m_FList = new List<EventFunction>();
    private string mz_Name;

    /// <summary>
    /// Removing before adding keeps each handler in the list at most once; a handler added again
    /// moves to the end.
    /// </summary>
    public void Create(string Name, EventFunction F)
    {
        mz_Name = Name;
        m_FList.Remove(F);
        m_FList.Add(F);
    }
    public override void Clear()
    {
        base.Clear();
        mz_Name = "";
        m_FList.Clear();
    }
    public void Remove(EventFunction F)
    {
        m_FList.Remove(F);
    }



    public void Call(object list)
    {
        // Handlers run from a copy, so a handler that adds or removes handlers during dispatch
        // does not shift this loop.
        IList<EventFunction> IList = new List<EventFunction>();
        for (int i = 0; i < m_FList.Count; i++)
        {
            IList.Add(m_FList[i]);
        }

        for (int i = 0; i < IList.Count; i++)
        {
            EventFunction F = IList[i];
            if (F != null)
            {
                F(list);
            }
        }
    }
    public bool IsEmpty()
    {
        return m_FList.Count <= 0;
    }
}
public class LE_Event_Mgr : LE_Single<LE_Event_Mgr>
{
    private IDictionary<string, LE_Event> m_EventDic = new Dictionary<string, LE_Event>();


    public void AddEvent(string Name, EventFunction F)
    {
        LE_Event LE = null;
        m_EventDic.TryGetValue(Name, out LE);
        if (LE == null)
        {
            LE = LE_Pool<LE_Event>.Get().Create();
            LE.Create(Name, F);
            m_EventDic[Name] = LE;
        }
        else
        {
            LE.Create(Name, F);
        }
    }

    public void DelEvent(string Name, EventFunction F)
    {
        LE_Event LE = null;
        m_EventDic.TryGetValue(Name, out LE);
        if(LE != null)
        {
            LE.Remove(F);
            if (LE.IsEmpty())
            {
                m_EventDic.Remove(Name);
                LE.Destroy(LE);
            }
        }
    }

    public void DispatchEvent(string Name, object list = null)
    {
        LE_Event LE = null;
        if (m_EventDic.TryGetValue(Name, out LE))
        {
            LE.Call(list);
        }
    }

    /// <summary>Several values sent as one event: the handlers get them as an object[].</summary>
    public void DispatchEvent(string Name, params object[] values)
    {
        DispatchEvent(Name, (object)values);
    }











}
public class LE_Mathf
{
    public LE_Mathf()
    {
    }
}

public class LE_Pool_M : LE_Single<LE_Pool_M>
{
    /// <summary>
    /// Each LE_Pool adds itself here from its constructor.
    /// </summary>
    public IList<object> m_PoolList = new List<object>();

    public void Add<T>(T t)
    {
        m_PoolList.Add(t);
    }
}
public class LE_Pool<T> : LE_Single<LE_Pool<T>> where T : new()
{
    private readonly object m_Lock0 = new object();


    private int m_IdleIndex;

    private List<T> m_TypeList = new List<T>();

    public LE_Pool()
    {
        LE_Pool_M.Get().Add<LE_Pool<T>>(this);
    }

    public T Create()
    {
        lock (m_Lock0)
        {
            if (m_TypeList == null)
            {
                m_TypeList = new List<T>();
            }

            if (m_TypeList.Count <= 0)
            {
                // An empty pool builds 100 instances at once: the first Create makes 100 and hands
                // out one, leaving 99.
                for (int i = 0; i < 100; i++)
                {
                    m_TypeList.Add(new T());
                }
            }

            T t = m_TypeList[0]; m_TypeList.RemoveAt(0);


            (t as LE_Pool_O).Init();

            return t;
        }
    }

    public void Destroy(T t)
    {
        lock (m_Lock0)
        {
            (t as LE_Pool_O).Clear();

            m_TypeList.Add(t);
        }
    }
}

public abstract class LE_Pool_O
{
    public int _m_Index = 0;
    public virtual void Init()
    {

    }
    public virtual void Clear()
    {

    }
    public void Destroy<T>(T t) where T : new()
    {
        LE_Pool<T>.Get().Destroy(t);
    }

}
