/// <summary>
/// The clock a GmTimer runs on: REAL is TimerManager's unscaled time (set from the server), LOCAL
/// the scaled one.
/// </summary>
public enum TimerType
{
    REAL,
    LOCAL,
    UNSCALED_FRAME = REAL,
    LOCALTIMER = LOCAL,
    UnscaledTime = REAL,
    TimeScaleOfUpdate = LOCAL,
    LuaTimerRepeat = REAL,
}

/// <summary>
/// A key and its value, sent as one object in a DaDian event or an event's argument.
/// </summary>
public class k<TKey, TValue>
{
    public TKey key;
    public TValue value;

    public k(TKey key, TValue value)
    {
        this.key = key;
        this.value = value;
    }
}
