/*
 * Holds the daily task list as data_table, a list of DailyTask_OneData entries that starts empty.
 */
using System.Collections.Generic;

namespace WolfKill
{
    public class DailyTaskData
    {
        public List<DailyTask_OneData> data_table=new List<DailyTask_OneData>();
    }
}
