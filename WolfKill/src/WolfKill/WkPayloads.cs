// The payloads the game hands to analytics (DaDianSystem) and its own events as plain objects of
// named values, built in the order the callers pass them.

/// <summary>A match's analytics entry: the match id.</summary>
public class MatchEvent<T>
{
    public T matchId;

    public MatchEvent(T matchId)
    {
        this.matchId = matchId;
    }
}

/// <summary>An analytics entry: what happened and its value.</summary>
public class KeyValueEvent<T1, T2>
{
    public T1 key;
    public T2 value;

    public KeyValueEvent(T1 key, T2 value)
    {
        this.key = key;
        this.value = value;
    }
}

/// <summary>An analytics entry: what happened and its value.</summary>
public class Kvp<T1, T2> : KeyValueEvent<T1, T2>
{
    public Kvp(T1 key, T2 value) : base(key, value) { }
}

/// <summary>An exception report: where it was caught and its text.</summary>
public class Pair<T1, T2> : KeyValueEvent<T1, T2>
{
    public Pair(T1 key, T2 value) : base(key, value) { }

    public override string ToString() => key + ": " + value;
}

/// <summary>A share's analytics entry: the action, the channel, its direction and the kind shared.</summary>
public class ShareEvent<T1, T2, T3, T4>
{
    public T1 key;
    public T2 channel;
    public T3 direction;
    public T4 type;

    public ShareEvent(T1 key, T2 channel, T3 direction, T4 type)
    {
        this.key = key;
        this.channel = channel;
        this.direction = direction;
        this.type = type;
    }
}
