/*
 * Runs callback timers off two global clocks that a MonoBehaviour advances each fixed step. One is
 * a real clock that can be re-based to server time; the other is a scaled clock following Unity's
 * time scale. TimerManager.FixedUpdate moves both clocks and the server millisecond time forward,
 * then ticks every registered GmTimer in list order and drops those marked dead. Each GmTimer
 * reads its chosen clock through GetCurTime, and timers fire only from that FixedUpdate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
public class GmTimer
{
    TimerType me_Type = TimerType.REAL;
    public bool mb_isDead;

    private bool mb_Loop;
    private float mf_DetTime;
    private Action m_Func;
    private string strExcepTion = "";


    public GmTimer(TimerType tp, bool loop, float dtm, Action f)
    {
        me_Type = tp;
        mb_isDead = false;
        mb_Loop = loop;
        mf_DetTime = dtm;
        m_Func = f;

        // Start of the current interval, read from the same clock that Tick compares against.
        mf_BeginTime = TimerManager.GetCurTime(me_Type);

    }
    private float mf_BeginTime;

    /// <summary>
    /// 心跳
    /// </summary>
    public void Tick()
    {
        // Restarting from the tick's time rather than the scheduled one means lateness carries
        // over. With a 1s interval on 0.02s steps, a timer started at 0.01 first fires at 1.02 and
        // measures the next interval from there.
        if (TimerManager.GetCurTime(me_Type) - mf_BeginTime >= mf_DetTime)
        {
            mf_BeginTime = TimerManager.GetCurTime(me_Type);
            if (m_Func != null)
            {
                try
                {
                    m_Func();
                }
                catch (Exception e)
                {
                    // The same exception text is reported only once in a row, so a looping timer
                    // that keeps throwing is not reported on every tick.
                    if (e.ToString() != strExcepTion)
                    {
                        strExcepTion = e.ToString();
                        DaDianSystem.DaDian(new KeyValueEntry<string,string>("计时器异常",strExcepTion), "wolf_error", "wolf_error", "");
                    }
                }
            }
            else
            {
                // A timer without a callback dies on its first expiry.
                mb_isDead = true;
            }
            // One-shot timers die after firing even if the callback threw.
            if (!mb_Loop) mb_isDead = true;
        }
    }

    /// <summary>
    /// 获取已经过的时间
    /// </summary>
    /// <returns></returns>
    public float GetLastTime()
    {
        // Elapsed time clamped to the interval; for example, interval 5 with 7 seconds elapsed
        // gives 5.
        float TmLast = TimerManager.GetCurTime(me_Type) - mf_BeginTime;
        if (TmLast >= mf_DetTime)
            TmLast = mf_DetTime;
        return TmLast;
    }

    /// <summary>
    /// 获取剩余的时间
    /// </summary>
    /// <returns></returns>
    public float GetLeaveTimee()
    {
        // Remaining time, never negative; interval 5 with 2 elapsed gives 3.
        float TmLast = mf_DetTime - GetLastTime();
        if (TmLast < 0.0f)
            TmLast = 0.0f;
        return TmLast;
    }
}

public class TimerManager : MonoBehaviour
{
    /// <summary>
    /// 本地全局时间
    /// </summary>
    public static float msf_TimerTime = 0f;
    public static float msf_TimerTimeScaled = 0f;
    public static TimerManager Instance;
    static long serverBeginTime;
    public static long ServerTime;
    List<GmTimer> m_TimerList = new List<GmTimer>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 获取当前帧时间
    /// </summary>
    /// <returns></returns>
    public static float GetCurTime(TimerType tp)
    {
        if (tp == TimerType.REAL)
            return msf_TimerTime;
        else
            return msf_TimerTimeScaled;
    }

    //创建定时器
    public GmTimer CreateTimer(TimerType tp, bool loop, float dtm, System.Action f)
    {
        GmTimer timer = new GmTimer(tp, loop, dtm, f);

        m_TimerList.Add(timer);

        return timer;
    }
    public (GmTimer, float) CreateTimerByTimeStamp(bool loop, long tms, System.Action f)
    {
        // Seconds from now until the millisecond timestamp, measured on the server-based real
        // clock. Base 1,000,000, real clock at 10 and target 1,030,000 give 30 - 10 = 20. A past
        // timestamp gives a negative interval, which fires on the next tick.
        var second = (tms - serverBeginTime) / 1000f - msf_TimerTime;
        GmTimer timer = new GmTimer(TimerType.REAL, loop, second, f);

        m_TimerList.Add(timer);

        return (timer, second);
    }
    /// <summary>
    /// 从list中移除一个timer
    /// </summary>
    /// <param name="t"></param>
    public void RemoveTimer(GmTimer t)
    {
        if (t == null)
            return;

        // The dead flag lets code holding the timer see that it is finished. When a callback
        // removes its own timer, the FixedUpdate loop stays on the same index, so the following
        // timer is still ticked.
        t.mb_isDead = true;

        m_TimerList.Remove(t);
    }

    /// <summary>
    /// 设置服务器时间
    /// </summary>
    /// <param name="tm"></param>
    public static void SetServerTime(long tm)
    {
        // The first call, or any call while the base is still zero or negative, fixes the base.
        // The real clock then becomes seconds since that base; for example, base 1,000,000
        // followed by 1,005,000 sets it to 5.
        if (serverBeginTime <= 0)
            serverBeginTime = tm;
        ServerTime = tm;
        msf_TimerTime = (tm - serverBeginTime) / 1000f;
    }

    void FixedUpdate()
    {
        msf_TimerTime += Time.fixedUnscaledDeltaTime;
        msf_TimerTimeScaled += Time.fixedDeltaTime;
        //服务器时间修改
        ServerTime += (long)(Time.fixedDeltaTime * 1000);
        if (m_TimerList.Count > 0)
        {
            int inSort = 0;
            // The index only advances past live timers, so removing a dead one does not skip its
            // successor. Timers added by callbacks land at the end and are ticked in the same
            // pass.
            while (inSort < m_TimerList.Count)
            {
                GmTimer timer = m_TimerList[inSort];

                //处理
                timer.Tick();

                //如果是死亡状态
                if (timer.mb_isDead)
                {
                    m_TimerList.Remove(timer);
                }
                else
                    inSort++;
            }
        }
    }
}
