/*
 * Plain message holders: a keyed event with a growing parameter list, and an ID paired with a
 * parameter array.
 */
using System.Collections.Generic;


public class ThreadEvent
{
    public int Key;
    public List<object> evParams = new List<object>();
    public ThreadEvent()
    { }
}
public class NotifyData
{
    public int evID;
    public object[] evParam;
    public NotifyData(int id, object[] param)
    {
        evID = id;
        evParam = param;
    }

}
