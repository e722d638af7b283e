namespace WolfKill
{
    /// <summary>One task of DailyTaskData's table; no file reads its fields.</summary>
    public class DailyTask_OneData
    {
    }
}
