/*
 * Wraps the season-pass HTTP endpoints: season info, home data, passport purchase, task lists,
 * reward claims, red-point counts and player lookup. Most calls show a loading overlay and hide it
 * first thing in the response callback. The callback toasts on an empty reply, deserializes the
 * JSON and treats code 0 as success, otherwise toasting the server message. Views receive results
 * when DlgWkSeasonPass opens or through LE_Event_Mgr events. Each successful purchase or claim
 * re-fetches home data in refresh mode, and usually the red-point counts, so open views stay
 * current. State kept between calls is the season id, the last home payload, the level being
 * bought and three static red-point counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using UnityEngine;


namespace WolfKill
{
    public class SeasonPassMod : IxsaRa.ModuleBase<SeasonPassMod>
    {
        /// <summary>
        /// Zero until GetSeasonId gets a successful reply, and again after Clear.
        /// </summary>
        public int curSeasonId { get { return this._curSeasonId; } }
        private int _curSeasonId;
        /// <summary>
        /// Reads the last home payload, so it only works after GetSeasonPassHomeData has succeeded
        /// once; before that spData is null.
        /// </summary>
        public List<SeasonPassLvConf> spLvConfList { get { return this.spData.passportConfigVos; } }

        /// <summary>
        /// Written by BuyPassport and read by BuyPassportSucc once payment completes. A second
        /// purchase started before the first payment returns replaces the level the first one will
        /// send.
        /// </summary>
        private int buyPassportLv = 0;

        public override void Init()
        {
            base.Init();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Only the season id is reset; the home payload and the static red-point counters keep
        /// their values.
        /// </summary>
        public override void Clear()
        {
            this._curSeasonId = 0;
            base.Clear();
        }

        /// <summary>
        /// Every call here is matched by HideWaitLoad as the first step of the same request's
        /// response callback.
        /// </summary>
        private void ShowWaitLoad()
        {
           CommonUIUtils.ShowLoading(15, 10180006);
        }

        private void HideWaitLoad()
        {
            CommonUIUtils.HideLoading();
        }

        /// <summary>
        /// Goes through RoomMod.GetUrl with no overlay or toasts. The season id changes only on
        /// code 0 with a data object; otherwise the old value stays.
        /// </summary>
        public void GetSeasonId()
        {
            Singleton<RoomMod>.Inst.GetUrl(LE_API_WolfKill.SeasonPass_GetSeasonInfo, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonRootResponse>(json);
                if (response.code == 0)
                {
                    if (response.data != null)
                    {
                        this._curSeasonId = response.data.seasonId;
                    }
                }
            });
        }

        /// <summary>
        /// Uses the same endpoint as GetSeasonId but with UI feedback. A positive seasonId
        /// continues to the home data request, which opens the pass dialog; zero or less only shows
        /// a not-yet-open toast. The season id is not stored here.
        /// </summary>
        public void GetSeasonInfo()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetSeasonInfo, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonRootResponse>(json);
                if (response.code == 0)
                {
                    if (response.data.seasonId > 0)
                    {
                        GetSeasonPassHomeData();
                    }
                    else
                    {
                        CommonUIUtils.ShowToast("通行证即将开放");
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        private SeasonPassHomeDataResponse spData;

        /// <summary>
        /// With refresh false the reply opens DlgWkSeasonPass with arguments {0, spData}; with
        /// refresh true it raises "SeasonPass_RefreshView" for an already open view. The optional
        /// callback gets true only on code 0, after the dialog or event. It gets false on an empty
        /// reply or an error code.
        /// </summary>
        public void GetSeasonPassHomeData(bool refresh=false,System.Action<bool> callback=null)
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetHomeData, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    callback?.Invoke(false);
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonPassRootResponse>(json);
                if (response.code == 0)
                {
                    spData = response.data;
                    if (refresh)
                        LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshView", spData);
                    else
                        DlgWkSeasonPass._ins.Open(null, null, new object[] { 0,spData } );
                    if(callback!=null)callback.Invoke(true); 
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                    if(callback!=null)callback.Invoke(false); 
                }
            });
        }


        /// <summary>
        /// The level is stored first because the payment success callback takes no arguments.
        /// toUserId goes only to WKPayMod.Pay; the server call afterwards sends just the level.
        /// </summary>
        public void BuyPassport(string goodsId,int pLv, int toUserId = 0)
        {
            this.buyPassportLv = pLv;
            Singleton<WKPayMod>.Inst.Pay(goodsId.ToString(), () => { BuyPassportSucc(); }, toUserId);
        }
        /// <summary>
        /// Runs only after payment succeeds. It reports the purchase with the stored level
        /// formatted into the URL, then refreshes the home view and red points before the success
        /// toast.
        /// </summary>
        private void BuyPassportSucc()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SeasonPass_BuyPassport,this.buyPassportLv), "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response.code == 0)
                {
                    GetSeasonPassHomeData(true);
                    GetSeasonRedPointData();
                    CommonUIUtils.ShowToast("购买成功");
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Claims all available pass rewards at once. On success the rewards dialog opens first,
        /// then the red points and home view are refreshed.
        /// </summary>
        public void GetRewardsOneKey()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetRewards, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonPassBoxRewardsResponse>(json);
                if (response.code == 0)
                {
                    ShowRewards(response.data);
                    GetSeasonRedPointData();
                    GetSeasonPassHomeData(true);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Opens the shared reward dialog with the given list, titled from string id 10190268.
        /// </summary>
        private void ShowRewards(List<WKCommonRewardData> rewards)
        {
            var commonParam = new WKCommonRewardParam()
            {
                title = WkStrHelper.GetSafeStr(10190268),//"恭喜获得",
                rewardList = rewards
            };
            DlgWkCommonReward._ins.Open(null, null, commonParam);
        }

        /// <summary>
        /// The list is dispatched only when userTasks is not null, so a reply without tasks leaves
        /// the current list in place.
        /// </summary>
        public void GetDailyTaskList()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetDailyTaskList, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<DailyTaskResponse>(json);
                if (response.code == 0)
                {
                    if (response.data.userTasks != null)
                        LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshDailyTaskList", response.data.userTasks);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// taskId goes into the URL; itemIdx is only passed on to OnDailyTask_GetReward. After a
        /// successful claim the order is: show rewards, raise that event, reload the daily list,
        /// announce "MoneyUpdate", refresh home data, then refresh red points.
        /// </summary>
        public void RequestGetDailyTaskReward(int itemIdx, int taskId)
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SeasonPass_GetDailyTaskReward, taskId), "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<DailyTaskRewardResponse>(json);
                if (response.code == 0)
                {
                    ShowRewards(response.data);
                    Events.DailyTask.OnDailyTask_GetReward.SafeInvoke(itemIdx);
                    GetDailyTaskList();
                    LE_Event_Mgr.Get().DispatchEvent("MoneyUpdate", null);
                    GetSeasonPassHomeData(true);
                    GetSeasonRedPointData();
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Same reply type and null check as the daily list, but the tasks go to
        /// "SeasonPass_RefreshSeasonTaskList".
        /// </summary>
        public void GetSeasonPassTaskList()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetSeasonTaskList, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<DailyTaskResponse>(json);
                if (response.code == 0)
                {
                    if (response.data.userTasks != null)
                        LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshSeasonTaskList", response.data.userTasks);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Mirrors the daily claim, including the same OnDailyTask_GetReward event, but reloads the
        /// season task list instead.
        /// </summary>
        public void RequestGetSeasonTaskReward(int itemIdx, int taskId)
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SeasonPass_GetSeasonTaskReward, taskId), "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<DailyTaskRewardResponse>(json);
                if (response.code == 0)
                {
                    ShowRewards(response.data);
                    Events.DailyTask.OnDailyTask_GetReward.SafeInvoke(itemIdx);
                    GetSeasonPassTaskList();
                    LE_Event_Mgr.Get().DispatchEvent("MoneyUpdate", null);
                    GetSeasonPassHomeData(true);
                    GetSeasonRedPointData();
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }



        /// <summary>
        /// count and toUserId are formatted into the URL, and the reply is checked only for its
        /// code. The dialog shows the caller's reward list, with each num multiplied by count in
        /// place, so the caller's objects keep the result. For example, num 5 bought 3 times shows
        /// 15 and stays 15.
        /// </summary>
        public void BuyPassportScore(int count, int toUserId, List<WKCommonRewardData> rewards)
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SeasonPass_BuyPassportScore, count, toUserId), "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<DailyTaskRewardResponse>(json);
                if (response.code == 0)
                {
                    foreach (var reward in rewards)
                    {
                        reward.num *= count;
                    }

                    var commonParam = new WKCommonRewardParam()
                    {
                        title = WkStrHelper.GetSafeStr(10190268),//"恭喜获得",
                        rewardList = rewards
                    };
                    DlgWkCommonReward._ins.Open(null, null, commonParam);
                    GetSeasonPassHomeData(true);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Shared by all instances, written only by GetSeasonRedPointData and not reset by Clear.
        /// </summary>
        public static int hasPassportRewardNum = 0;
        public static int hasDailyTaskRewardNum = 0;
        public static int hasSeasonTaskRewardNum = 0;

        /// <summary>
        /// Starts an asynchronous red-point refresh but answers from the counters as they are now;
        /// the new counts arrive later through "SeasonPass_RefreshRedPoint". Returns true while the
        /// PlayerPrefs key "PlayerPrefsPassportOpened" is missing or 0, otherwise only when either
        /// tab has something to claim.
        /// </summary>
        public bool GetRedState()
        {
            GetSeasonRedPointData();
            if (PlayerPrefs.GetInt("PlayerPrefsPassportOpened", 0) == 0)
            {
                return true;
            }
            if (GetRewardTabRedState() || GetTaskTabRedState())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike GetSeasonId, this GetUrl request shows the overlay and toasts on failure. The
        /// three counters are replaced and the refresh event raised only when code is 0 and data is
        /// present.
        /// </summary>
        public void GetSeasonRedPointData()
        {
            ShowWaitLoad();
            Singleton<RoomMod>.Inst.GetUrl(LE_API_WolfKill.SeasonPass_GetSeasonRedPoint, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonRedPointRoot>(json);
                if (response.code == 0)
                {
                    if (response.data != null)
                    {
                        SeasonPassMod.hasPassportRewardNum = response.data.hasPassportRewardNum;
                        SeasonPassMod.hasDailyTaskRewardNum = response.data.hasDailyTaskRewardNum;
                        SeasonPassMod.hasSeasonTaskRewardNum = response.data.hasSeasonTaskRewardNum;
                        LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshRedPoint", null);
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        /// <summary>
        /// Passing refresh true only starts a new request; the return value still comes from the
        /// current counters. The same holds for the three task variants below.
        /// </summary>
        public bool GetRewardTabRedState(bool refresh = false)
        {
            if (refresh)
            {
                GetSeasonRedPointData();
            }
            return hasPassportRewardNum > 0;
        }

        /// <summary>
        /// Adds daily and season counts, so 0 daily and 2 season still gives true.
        /// </summary>
        public bool GetTaskTabRedState(bool refresh = false)
        {
            if (refresh)
            {
                GetSeasonRedPointData();
            }
            return hasDailyTaskRewardNum + hasSeasonTaskRewardNum > 0;
        }

        public bool GetTaskTabDailyRedState(bool refresh = false)
        {
            if (refresh)
            {
                GetSeasonRedPointData();
            }
            return hasDailyTaskRewardNum > 0;
        }

        public bool GetTaskTabSeasonRedState(bool refresh = false)
        {
            if (refresh)
            {
                GetSeasonRedPointData();
            }
            return hasSeasonTaskRewardNum > 0;
        }


        /// <summary>
        /// A null result or a nonzero code returns silently after the overlay is hidden. Players
        /// map to ItemData with userId as ID, avatar as IconPath and userName as Desc. A list is
        /// sent even when it is empty, and update selects the refresh event instead of the initial
        /// one.
        /// </summary>
        public void GetRecommendPlayers(bool update = false)
        {
            ShowWaitLoad();

            string url = string.Format(LE_API_WolfKill.RecommendPlayers);
            HttpRequestUtil.AsyncGet(url, "", (data) =>
            {
                HideWaitLoad();
                Debugger.Log("RecommendPlayers response:" + data);
                var response = JsonConvert.DeserializeObject<MonthCardRecommendPlayer>(data);
                if (response == null || response.code != 0)
                {
                    return;
                }

                List<ItemData> itemDs = new List<ItemData>();
                if (response.data.players != null && response.data.players.Count > 0)
                    itemDs.AddRange(response.data.players.Select(player => new ItemData() { ID = player.userId, IconPath = player.avatar, Desc = player.userName }));
                if (update)
                    LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshRecommendPlayers", itemDs);
                else
                    LE_Event_Mgr.Get().DispatchEvent("SeasonPass_GetRecommendPlayers", itemDs);
            });
            Debugger.Log("RecommendPlayers request:" + url);
        }

        /// <summary>
        /// Shows no overlay and does not check the code. The reply becomes a one-item list, or an
        /// empty one when data is null. It is always sent as "SeasonPass_RefreshRecommendPlayers",
        /// the same event GetRecommendPlayers uses with update true.
        /// </summary>
        public void SearchUserByUid(int searchUserId)
        {
            string url = string.Format(LE_API_WolfKill.SearchUser, searchUserId);
            HttpRequestUtil.AsyncGet(url, "", (data) =>
            {
                Debugger.Log("SearchUserByUid response:" + data);
                var response = JsonConvert.DeserializeObject<MonthCardPlayerSearch>(data);
                if (response == null)
                {
                    return;
                }

                List<ItemData> itemDs = new List<ItemData>();
                if (response.data != null)
                {
                    var itemD = new ItemData()
                    {
                        ID = response.data.userId,
                        IconPath = response.data.headImg,
                        Desc = response.data.nickName
                    };
                    itemDs.Add(itemD);
                }
                LE_Event_Mgr.Get().DispatchEvent("SeasonPass_RefreshRecommendPlayers", itemDs);
            });
            Debugger.Log("SearchUserByUid request:" + url);
        }

        /// <summary>
        /// Claims box rewards, then shows them and refreshes red points and home data in the same
        /// order as GetRewardsOneKey.
        /// </summary>
        public void GetBoxRewards ()
        {
            ShowWaitLoad();
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.SeasonPass_GetBoxRewards, "", (json) =>
            {
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                var response = JsonConvert.DeserializeObject<SeasonPassRewardReponse>(json);
                if (response.code == 0)
                {
                    ShowRewards(response.data);
                    GetSeasonRedPointData();
                    GetSeasonPassHomeData(true);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

    }
}
