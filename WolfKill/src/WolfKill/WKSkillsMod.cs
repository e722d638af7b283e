/*
 * Manages season data: the module fetches season info, rules, ranks, user info and tasks over
 * HTTP, then deserializes the JSON and dispatches the results as events or passes them to a
 * callback. GetSeasonInfo caches the season id and time range, GetSeasonTaskInfo caches the task,
 * and GetSeasonTaskReward updates that cached task after a successful claim. A server push of
 * season rewards is copied into the two plain reward classes and shown in the settlement dialog.
 * Helpers derive rank-star score widths and progress from the rank-star config table.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using UnityEngine;
using UnityEngine.UI;
using static LE_API_WolfKill;
using Config = WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// Holds one reward entry copied from a server goods item; the icon and count are kept as
    /// strings exactly as received.
    /// </summary>
    public class SettlementRewards_saiJi_item //结算时奖励物品
    {
        public string itemIcon;
        public string itemNum;
    }
    /// <summary>
    /// Filled in OnScseasonReward with every goods entry and the rank value from the push, then
    /// passed to the settlement dialog.
    /// </summary>
    public class SettlementRewards_saiJi //结算时获得的奖励列表
    {
        public List<SettlementRewards_saiJi_item> goods;
        public int rankSn;
    }

    /// <summary>
    /// 众神到来赛季模块
    /// </summary>
    public class SaiJiMod : ModuleBase<SaiJiMod>
    {
        /// <summary>
        /// These three fields are set only by a successful GetSeasonInfo and keep their defaults
        /// until then.
        /// </summary>
        public int SeasonId;
        public long StartTime;
        public long EndTime;

        /// <summary>
        /// GetSeasonTaskReward writes taskStatus into this object, so GetSeasonTaskInfo must have
        /// succeeded first.
        /// </summary>
        public SeasonTaskData seasonTask;
        
        #region UnityMod
        public override void Init()
        {
            base.Init();
            
            // The only push this module listens for; Dispose removes the same pair.
            MsgHandler.RegisterListener(MsgId.ScseasonReward, OnScseasonReward);
        }

        public override void Dispose()
        {
            base.Dispose();

            MsgHandler.UnRegisterListener(MsgId.ScseasonReward, OnScseasonReward);
        }

        //  释放资源 主要是释放静态数据的引用
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        #region 基本信息
        /// <summary>
        /// 获取富豪赛季规则项目列表
        /// </summary>
        public void GetLuxurySaijiRuleList()
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLuxurySaijiRuleList), @"", data => {
                // A null result or a non-zero code is ignored silently, and no event is raised.
                var root = JsonConvert.DeserializeObject<SaijiOverviewRuleResponse>(data);
                if (root != null && root.code == 0)
                {
                    LE_Event_Mgr.Get().DispatchEvent("RefreshLuxurySaijiRuleList", root.data);
                }
            }, null, false);
        }
        
        /// <summary>
        /// 获取当前赛季信息
        /// </summary>
        public void GetSeasonInfo()
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetSeasonInfo), @"", json =>
            {
                var root = JsonConvert.DeserializeObject<SeasonInfoResponse>(json);
                if (root != null && root.code == 0)
                {
                    // The values are cached before the event is dispatched, so listeners can
                    // already read SeasonId, StartTime and EndTime from this module.
                    SeasonId = root.data.seasonId;
                    StartTime = root.data.startTime;
                    EndTime = root.data.endTime;
                    LE_Event_Mgr.Get().DispatchEvent("LuxurySaiji_GetSeasonInfo", root.data);
                }
            });
        }

        /// <summary>
        /// 获取用户游戏信息
        /// </summary>
        public void GetSeasonUserGameInfo()
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetUserGameInfo), @"", json =>
            {
                var root = JsonConvert.DeserializeObject<UserGameInfoResponse>(json);
                if (root != null && root.code == 0)
                {
                    LE_Event_Mgr.Get().DispatchEvent("GetSeasonUserGameInfo", root.data);
                }
            });
        }

        /// <summary>
        /// 获取排行信息
        /// </summary>
        public void GetSeasonRank(int seasonId, Action<RankData> callback)
        {
            // The {2} in the interpolation is the literal 2, so seasonId 5 gives
            // "...?rankId=2&seasonNum=5".
            string url = $"{LE_API_WolfKill.SeasonRank}?rankId={2}&seasonNum={seasonId}";
            HttpRequestUtil.AsyncGet(url, @"", json =>
            {
                // An empty response returns without invoking the callback, whereas a failed code
                // invokes it with null before showing the message.
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                
                var root = JsonConvert.DeserializeObject<SeasonRankResponse>(json);
                if (root != null && root.code == 0)
                {
                    callback?.Invoke(root.data);
                }
                else
                {
                    callback?.Invoke(null);
                    CommonUIUtils.ShowToast(root.message);
                }
            });
        }

        /// <summary>
        /// 获取赛季个人排名信息
        /// </summary>
        public void GetSeasonPersonalRank(int seasonNum)
        {
            // The format receives rank id 2 and the season number as its first two arguments.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetSeasonPersonalRank, 2, seasonNum), @"", json =>
            {
                var root = JsonConvert.DeserializeObject<SeasonRankPersonalResponse>(json);
                if (root != null && root.code == 0)
                {
                    LE_Event_Mgr.Get().DispatchEvent("RefreshSeasonPersonalRank", root.data);
                }
            });
        }

        /// <summary>
        /// 获取自己赛季任务
        /// </summary>
        /// <param name="taskId"></param>
        public void GetSeasonTaskInfo(int taskId)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetSeasonTaskInfo, taskId), @"", json =>
            {
                var root = JsonConvert.DeserializeObject<SeasonTaskInfoResponse>(json);
                if (root != null && root.code == 0)
                {
                    // Cached so that GetSeasonTaskReward can update its status later.
                    seasonTask = root.data;
                    LE_Event_Mgr.Get().DispatchEvent("RefreshSeasonTaskInfo", seasonTask);
                }
            });
        }

        /// <summary>
        /// 获取赛季任务奖励
        /// </summary>
        /// <param name="taskId"></param>
        public void GetSeasonTaskReward(int taskId, bool isLeader)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetSeasonTaskReward, taskId, isLeader), @"", json =>
            {
                var root = JsonConvert.DeserializeObject<SeasonTaskRewardResponse>(json);
                if (root != null && root.code == 0)
                {
                    // Each returned reward is converted to a CommonReward_OneItem for the reward
                    // dialog; an empty list still opens the dialog.
                    List<CommonReward_OneItem> itemArr = new List<CommonReward_OneItem>();
                    for (int i = 0; i < root.data.Count; i++)
                    {
                        itemArr.Add(new CommonReward_OneItem()
                        {
                            icon_url = root.data[i].icon,
                            num = root.data[i].count
                        });
                    }
                    
                    DlgWkReward._ins.Open(null, null, itemArr);

                    // The cached task is marked with status 2 locally and re-dispatched on the
                    // same event, without fetching the task again.
                    seasonTask.taskStatus = 2;
                    LE_Event_Mgr.Get().DispatchEvent("RefreshSeasonTaskInfo", seasonTask);
                }
            });
        }

        /// <summary>
        /// 获取当前赛季名称
        /// </summary>
        /// <param name="seasonId"></param>
        /// <returns></returns>
        public string GetSeasonNameById(int seasonId)
        {
            // Season 3 gives "S3".
            return string.Format("S{0}", seasonId);
        }
        
        /// <summary>
        /// 获取当前赛季段位名称
        /// </summary>
        public string GetSeasonLevelName(string name)
        {
            // Keeps at most the first four characters; a six-character name returns its first
            // four, and shorter names are returned unchanged.
            if (name.Length > 4)
            {
                return name.Substring(0, 4);
            }

            return name;
        }
        
        /// <summary>
        /// 获取段位某个星星所需的分数
        /// </summary>
        /// <param name="level">小段位：青铜1</param>
        public float GetSeasonStarMaxScoreByLevel(int level)
        {
            // A level uses config rows level+1 and level+2, and the width is the difference of
            // their scores. For example, with row 4 at 300 and row 5 at 450, level 3 gives 150.
            // The method returns 0 when row level+2 does not exist.
            if (Config.ConfTableRankStar.Get(level + 2) == null)
            {
                return 0;
            }
            return Config.ConfTableRankStar.Get(level + 2).score - Config.ConfTableRankStar.Get(level + 1).score;
        }

        /// <summary>
        /// 获取某个星星当前分数
        /// </summary>
        public float GetSeasonStarCurrentScoreByData(int level, long score)
        {
            // Progress inside the current star is measured from the row level+1 threshold; level 3
            // with score 360 and row 4 at 300 gives 60.
            return score - Config.ConfTableRankStar.Get(level + 1).score;
        }

        #endregion
        
        #region 事件
        
        
        public void OnScseasonReward(object obj)
        {
            Debugger.LogError("赛季结算------------------"); 
            if (obj == null) return;
            SCSeasonReward scGetSeasonReward = obj as SCSeasonReward;
            if (scGetSeasonReward != null)
            {    
                SettlementRewards_saiJi sj = new SettlementRewards_saiJi();
                List<SettlementRewards_saiJi_item> sii = new List<SettlementRewards_saiJi_item>();
                // Copies every goods entry into a new item list, so the dialog receives plain
                // objects rather than the protobuf message.
                for (int i = 0; i < scGetSeasonReward.Goods.Count; i++)
                {
                    SettlementRewards_saiJi_item item = new SettlementRewards_saiJi_item();
                    item.itemIcon = scGetSeasonReward.Goods[i].ItemIcon;
                    item.itemNum = scGetSeasonReward.Goods[i].ItemNum;
                    sii.Add(item);
                }
                sj.goods = sii;
                sj.rankSn = scGetSeasonReward.RankSn;
                DlgWkSaiJiSettlement._ins.Open(null,null,sj);
            }
        }
        
        #endregion
        
    }
}
