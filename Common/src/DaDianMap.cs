/*
 * Tracks the current and previous tracking point and sends events through DaDianSystem tagged with
 * both. EnterPoint shifts the current point into lastName, sets the new one and sends one event.
 * ExitPoint only shifts, and SetPosName shifts without sending or logging. All state is static and
 * shared across callers.
 */
using LitJson;

public static class DaDianMap
{
    //打点开关
    const bool enableDaDian = true;

    /// <summary>
    /// Sent when EnterPoint gets no info, so the event payload is never null.
    /// </summary>
    static object emptyInfo = new EmptyDaDianInfo();

    /// <summary>
    /// 当前点位页面信息
    /// </summary>
    public static string currentName { get; private set; } = null;
    /// <summary>
    /// 上一个点位页面信息
    /// </summary>
    public static string lastName { get; private set; } = null;


    /// <summary>
    /// 进入打点位
    /// </summary>
    public static void EnterPoint(string pointName, object info = null)
    {
        // A null or empty name acts as an exit. Entering the current point again does nothing, so
        // it is not counted twice. Example: entering A then B sends two events, and B's event
        // carries lastName A.
        if (string.IsNullOrEmpty(pointName))
        {
            ExitPoint();
            return;
        }
        if (pointName == currentName)
        {
            return;
        }
        ExitPoint();
        currentName = pointName;
        if (!string.IsNullOrEmpty(currentName))
        {
            DaDian(info == null?emptyInfo:info);
            Debugger.Log($"进入埋点位：{currentName}-------------------------------");
        }
    }

    /// <summary>
    /// 离开打点位
    /// </summary>
    public static void ExitPoint()
    {
        if (string.IsNullOrEmpty(currentName))
        {
            return;
        }
        lastName = currentName;
        currentName = null;
        Debugger.Log("离开埋点位");
    }

    public static void SetPosName(string pointName)
    {
        // Unlike ExitPoint, this overwrites lastName even when the current point is null or the
        // same as the new one.
        lastName = currentName;
        currentName = pointName;
    }

    /// <summary>
    /// 打点
    /// </summary>
    /// <param name="info">打点数据</param>
    /// <param name="lastChannelName">埋点前一个位置 和渠道打点 系统打点配置使用</param>
    public static void DaDian(object info, string lastChannelName = "")
    {
        // The Newtonsoft serialisation feeds only this log line; DaDianSystem receives the raw
        // object.
        Debugger.Log($"【打点】 pos:{currentName} parentPos:{lastName} info:{Newtonsoft.Json.JsonConvert.SerializeObject(info)}");
        DaDianSystem.DaDian(info, currentName, lastName, lastChannelName);
    }
}
