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

    // The names the hall's dialogs give them: those that say real or unscaled time run on REAL.
    DelayedTask = LOCAL,
    PERMANENT = LOCAL,
    IN_ESCAPED_TIME = LOCAL,
    OneShort = LOCAL,
    Repeat = LOCAL,
    OnceTimeRealtime = REAL,
    Macro = LOCAL,
    HallTimer = LOCAL,
    FrameTime = LOCAL,
    UPDATEATIME = LOCAL,
    ByFrame = LOCAL,
    EndOfFrame = LOCAL,
    Forever = LOCAL,
    FrameByUpdate = LOCAL,
    FrameLoop = LOCAL,
    GAME_TIME = LOCAL,
    InstanceSecUpdateInfinite = LOCAL,
    LoopTime = LOCAL,
    NEW = LOCAL,
    OneMinute = LOCAL,
    Scale = LOCAL,
    ScaleTimer = LOCAL,
    TypeGeneral = LOCAL,
    UnScaledTimer = REAL,
    Unity_Timer = LOCAL,
    UpdateSecond = LOCAL,
    delay = LOCAL,
    realtime = REAL,

    // The names WolfKill's timers give the two clocks: those that say real time or ignore the
    // pause run on REAL, the others (game time, scaled time, plain counters) on LOCAL.
    CLIENT = LOCAL,
    CalGameTime = LOCAL,
    CalRealTime = REAL,
    ClientFrame = LOCAL,
    CountDown = LOCAL,
    DELAY = LOCAL,
    DateTimer = LOCAL,
    Default = LOCAL,
    DelayExecution = LOCAL,
    DeltaTime = LOCAL,
    FPS = LOCAL,
    Frame = LOCAL,
    FrameRepeat = LOCAL,
    FrameTimer = LOCAL,
    GameTime = LOCAL,
    IGNORE_PAUSE = REAL,
    INTERVALBYTIME = LOCAL,
    Image = LOCAL,
    Interval = LOCAL,
    InvokeRepeating = LOCAL,
    Loop = LOCAL,
    Normal = LOCAL,
    ONCE = LOCAL,
    ONCEINTERVAL_TIMER = LOCAL,
    Once = LOCAL,
    OneShot = LOCAL,
    PlayCount = LOCAL,
    RealTime = REAL,
    RealTimer = REAL,
    Sec = LOCAL,
    Second = LOCAL,
    TIME = LOCAL,
    TIMER_GLOBAL = LOCAL,
    TT_TickLoop = LOCAL,
    TableFixedFrame = LOCAL,
    TickTime = LOCAL,
    TimeOut = LOCAL,
    TimeScale = LOCAL,
    TimerMgr = LOCAL,
    TimerUseSecond = LOCAL,
    UseUpdate = LOCAL,
    eTimeEclapse = LOCAL,
    realTime = REAL,
    scaledTime = LOCAL,
    time = LOCAL,
    IgnorePause = REAL,
    INGORE_TIMESCALE_REALTIME = REAL,
    Delta = LOCAL,
    LuaScene_GameTimer = LOCAL,

    // The names the hall's modules and items give the two clocks.
    eTimerUnscaledTimeScale = REAL,
    NoScale = REAL,
    UnScale = REAL,
    Realtime = REAL,
    MSecond = LOCAL,
    EveryFrame = LOCAL,
    Thread = LOCAL,
    FrameShotNoFrame = LOCAL,
    OneSecond = LOCAL,
    DelayalwaysLoop = LOCAL,
    MONO_INTERVAL = LOCAL,
    seconds = LOCAL,
}

/// <summary>
/// A key and its value, sent as one object in a DaDian event or an event's argument.
/// </summary>
public class KeyValueEntry<TKey, TValue>
{
    public TKey key;
    public TValue value;

    public KeyValueEntry(TKey key, TValue value)
    {
        this.key = key;
        this.value = value;
    }
}
