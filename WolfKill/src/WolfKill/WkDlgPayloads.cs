// The analytics payloads WolfKill's dialogs hand to DaDianSystem, beside the modules' (WkPayloads.cs).

/// <summary>An analytics entry: the page entered.</summary>
public class PageEvent<T>
{
    public T page;

    public PageEvent(T page)
    {
        this.page = page;
    }
}

/// <summary>An analytics entry: the click's id.</summary>
public class ClickIdEvent<T>
{
    public T clickId;

    public ClickIdEvent(T clickId)
    {
        this.clickId = clickId;
    }
}

/// <summary>An analytics entry: what happened, in which room, by whom.</summary>
public class RoomUserEvent<T1, T2, T3>
{
    public T1 key;
    public T2 roomId;
    public T3 userId;

    public RoomUserEvent(T1 key, T2 roomId, T3 userId)
    {
        this.key = key;
        this.roomId = roomId;
        this.userId = userId;
    }
}

/// <summary>An analytics entry: what happened and its value.</summary>
public class KeyValue<T1, T2> : KeyValueEvent<T1, T2>
{
    public KeyValue(T1 key, T2 value) : base(key, value) { }
}
