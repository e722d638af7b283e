/*
 * Fetches the player's daily task list from the server and either turns it into a red-dot event or
 * hands it to the daily task dialog. It also claims task rewards. A claim chains back into the
 * list fetch, so the red dot is recomputed after each reward. Every server call is an asynchronous
 * GET, and its callback acts only when the response code is 0; any other code is ignored without
 * feedback.
 */
using IxsaRa;
using System.Collections.Generic;
using Selrevio;
using WolfKill;
using Newtonsoft.Json;

namespace WolfKill
{
    public class WKDailyTaskMod : ModuleBase<WKDailyTaskMod>
    {
        public override void Start()
        {
            base.Start();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        public void GetDailyTaskData(bool refreshRed = true)
        {
            // With refreshRed true only the red dot is recomputed; with false DlgWkDailyTask opens
            // with the tasks and the red dot is left as it was.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.dailyTask_getList, "", (string data) =>
            {
                DailyTaskResponse ds = JsonConvert.DeserializeObject<DailyTaskResponse>(data);
                if (ds.code == 0)
                {
                    if (refreshRed)
                    {
                        RefreshTaskRed(ds.data.userTasks);
                    }
                    else
                    {
                        DlgWkDailyTask._ins.Open(null, null, ds.data.userTasks);
                    }
                }
            });
        }

        void RefreshTaskRed(List<DailyTask_UserTask> taskData)
        {
            bool canClaim = false;
            // DailyTaskRed is dispatched as true as soon as one task has taskStatus 1, otherwise
            // as false; an empty list gives false.
            foreach (var task in taskData)
            {
                if (task.taskStatus == 1)
                {
                    canClaim = true;
                    break;
                }
            }

            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("DailyTaskRed", canClaim);
        }
        
        public void RequestGetReward(int taskId)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.dailyTask_getReward,taskId), "", (string data) =>
            {
                DailyTaskRewardResponse ds = JsonConvert.DeserializeObject<DailyTaskRewardResponse>(data);
                if (ds.code == 0)
                {
                    //打开奖励界面
                    DlgWkDailyTask_Reward._ins.Open(null,null,ds.data);
                    // Order after a successful claim: the reward dialog is shown, the per-task
                    // event is raised, the list is refetched with the default refreshRed so the
                    // red dot updates, and then MoneyUpdate is signalled.
                    Events.DailyTask.OnDailyTask_GetReward.SafeInvoke(taskId);
                    GetDailyTaskData();
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate");
                }
            });
        }
    }
}
