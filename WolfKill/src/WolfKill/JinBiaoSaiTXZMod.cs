/*
 * Talks to the JinBiaoSaiTXZ season pass endpoints: the season list, season home data, buying a
 * pass level, claiming pass and task rewards, and per-season red-point counts. Each reply is
 * deserialized with Newtonsoft.Json. Code 0 counts as success, and any other code toasts the
 * server message. Results reach views through LE_Event_Mgr events or by opening a dialog.
 * Purchases and claims chain into further requests that reload home data and red points. The
 * red-state getters only read the cached counts, so they lag until GetSeasonRedPointData has
 * answered.
 */
using System;
using System.Collections.Generic;
using Selrevio;
namespace WolfKill
{

	public class JinBiaoSaiTXZMod : IxsaRa.ModuleBase<JinBiaoSaiTXZMod>
	{
		public override void Init()
		{
			base.Init();
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public override void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Each method here that shows this overlay hides it first thing in its callback, before
		/// the empty-reply check, so the overlay is lifted on every reply path.
		/// </summary>
		void ShowWaitLoad()
		{
			CommonUIUtils.ShowLoading(15f, 10180006);
		}

		void HideWaitLoad()
		{
			CommonUIUtils.HideLoading();
		}

        //赛季列表
        public void GetPassportList()
        {
			// The season list is dispatched before one red-point request per season is fired, so
			// the list can draw first and receive its red points later through
			// SeasonPass_RefreshRedPoint_JBSTXZ.
			HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSaiTXZ_PassPortList, "", (json) =>
			{
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				JinBiaoSaiTXZ_RootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<JinBiaoSaiTXZ_RootResponse>(json);
				if (response.code == 0)
				{
					LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SeasonPass_RefreshPassportList", response.data);
					foreach (JinBiaoSaiTXZ_SeasonData dataSet in response.data)
					{
						//请求红点数据
						GetSeasonRedPointData(dataSet.seasonId);
					}
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		//赛季通行证首页数据（赛季跳转进入时调用）
		public void GetSeasonPassHomeData(int seasonId, bool refresh = false, Action<bool> callback = null)
		{
			// With refresh false the main dialog opens; with true the data goes to an already open
			// view. The callback gets false on an empty reply or a non-zero code, and true only
			// after the view was opened or refreshed.
			ShowWaitLoad();

			HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_PassPortHomeData, seasonId), "", (json) =>
			{
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
                    callback?.Invoke(false);
                    return;
				}

				SeasonPassRootResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<SeasonPassRootResponse>(json);
				if (response.code == 0)
				{
                    SeasonPassHomeDataResponse seasonPassHomeData = response.data;
                    if (refresh)
					{
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SeasonPass_RefreshView", seasonPassHomeData);
                    }
                    else
					{
                        DlgWkJinBiaoSaiTXZ_Main._ins.Open(null, null, new object[] { seasonId, 0, seasonPassHomeData });
                    }
					callback?.Invoke(true);
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
					callback?.Invoke(false);
				}	
			});
		}

		//赛季通行证 购买
		public void BuyPassport( int seasonId, string goodsId, int pLv)
		{
			// The purchase is reported to the server only from the pay success callback.
			IxsaRa.Singleton<WKPayMod>.Inst.Pay(goodsId.ToString(), () =>
			{
				BuyPassportSucc(seasonId, pLv);
			});
		}

		void BuyPassportSucc(int seasonId, int pLv)
		{
			ShowWaitLoad();

			HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_BuyPassport, seasonId, pLv), "", (json) =>
			{
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				WKCommonResponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<WKCommonResponse>(json);
				// Passing refresh=true updates the open main view instead of opening a second
				// dialog. Red points are refetched because the new pass level may make rewards
				// claimable.
				if (response.code == 0)
				{
                    //刷新通行证
                    GetSeasonPassHomeData(seasonId, true);
					//请求红点数据
					GetSeasonRedPointData(seasonId);
					CommonUIUtils.ShowToast("购买成功");
                }
                else
                {
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		//仅开启vip时一键领取奖励
		public void GetRewardsOneKey(int seasonId)
        {
            // This claim runs without the loading overlay.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_GetRewards, seasonId), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                SeasonPassRewardReponse response = Newtonsoft.Json.JsonConvert.DeserializeObject<SeasonPassRewardReponse>(json);
                if (response.code == 0)
                {
                    WKCommonRewardParam param = new WKCommonRewardParam
                    {
                        title = WkStrHelper.GetSafeStr(10190268),
                        rewardList = response.data,
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);

					//请求红点数据
					GetSeasonRedPointData(seasonId);
                    // Red points and the home view are refetched so claimed rewards stop showing
                    // as available.
                    GetSeasonPassHomeData(seasonId, true);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }
        #region 任务页签
        //赛季任务
        public void GetSeasonPassTaskList(int seasonId)
        {
			ShowWaitLoad();

			// A success with null data dispatches nothing, so the shown list stays as it was.
			HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_GetSeasonTaskList, seasonId), "", (json) =>
			{
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				JinBiaoSaiTXZ_TaskList response = Newtonsoft.Json.JsonConvert.DeserializeObject<JinBiaoSaiTXZ_TaskList>(json);
				if (response.code == 0)
				{
					if (response.data != null)
					{
						LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SeasonPass_RefreshSeasonTaskList", response.data);
					}
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		/// <summary>
		/// receiveCount scales every reward count in place before display; for example, a goods
		/// entry with num 5 and receiveCount 3 shows 15. itemIdx is not sent to the server and only
		/// travels through OnDailyTask_GetReward.
		/// </summary>
		public void RequestGetSeasonTaskReward(int seasonId, int itemIdx, int taskId, int receiveCount = 1)
        {
			ShowWaitLoad();

			HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_GetTaskReward, seasonId, taskId), "", (json) =>
			{
				HideWaitLoad();
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				var response = Newtonsoft.Json.JsonConvert.DeserializeObject<JinBiaoSaiTXZ_TaskReward>(json);
				if (response.code == 0)
				{
					var rewards = response.data.goodsSet;
					for (int i = 0; i < rewards.Count; i++)
					{
						rewards[i].num *= receiveCount;
					}
					WKCommonRewardParam param = new WKCommonRewardParam
					{
						title = WkStrHelper.GetSafeStr(10190268),
						rewardList = rewards,
					};
					DlgWkCommonReward._ins.Open(null, null, param);
					Events.DailyTask.OnDailyTask_GetReward.SafeInvoke(itemIdx);

					//刷新任务列表
					GetSeasonPassTaskList(seasonId);

                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate", null);

					//刷新红点数据
					GetSeasonPassHomeData(seasonId, true);
					GetSeasonRedPointData(seasonId);
				}
				else
                {
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}
		#endregion

		//请求红点数据，通过进入页面后获取 和切换赛季后通过消息请求（已购买情况下）
		public bool GetRedState(int seasonId)
        {
			// Reads the cache only and sends no request. It returns true when the season's pass or
			// task reward count is above zero, and false for a season not fetched yet.
			return GetRewardTabRedState(seasonId) || GetTaskTabSeasonRedState(seasonId);
		}

		public void GetSeasonRedPointData(int seasonId)
		{
			HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSaiTXZ_GetSeasonRedPoint, seasonId), "", (json) =>
			{
				if (string.IsNullOrEmpty(json))
				{
					CommonUIUtils.ShowToast("数据获取失败");
					return;
				}

				SeasonRedPointRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<SeasonRedPointRoot>(json);
				if (response.code == 0)
				{
					SeasonRedPointData data = response.data;
					if (data != null)
                    {
						if (jbstxzRedDic.ContainsKey(seasonId))
						{
							// Index 0 holds the pass reward count and index 1 the season task
							// reward count; both tab getters depend on that order.
							jbstxzRedDic[seasonId] = new List<int> { data.hasPassportRewardNum, data.hasSeasonTaskRewardNum };
						}
						else
						{
							List<int> list = new List<int>();
							list.Add(data.hasPassportRewardNum);
							list.Add(data.hasSeasonTaskRewardNum);
							jbstxzRedDic.Add(seasonId, list);
						}

						//刷新赛季状态通行证红点
						int redNum = data.hasPassportRewardNum + data.hasSeasonTaskRewardNum;
						// The event carries the season id and both counts summed; for example, 2
						// pass rewards plus 1 task reward send 3.
						object[] objArgs = new object[] { seasonId, redNum };
						LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SeasonPass_RefreshRedPoint_JBSTXZ", objArgs);
					}
				}
				else
				{
					CommonUIUtils.ShowToast(response.message);
				}
			});
		}

		//请求红点数据，通过进入页面后获取
		public bool GetRewardTabRedState(int seasonId, bool refresh = false)
		{
			// refresh only starts the request. The return value is read from the cache at once, so
			// it reflects the previous reply.
			if (refresh)
            {
				GetSeasonRedPointData(seasonId);
			}

			List<int> list;
			// The Count guard returns false for a short list instead of throwing.
			if (jbstxzRedDic.TryGetValue(seasonId, out list) && list.Count > 0 && list[0] > 0)
			{
				return true;
			}

			return false;
		}

		public bool GetTaskTabSeasonRedState(int seasonId, bool refresh = false)
        {
			if (refresh)
			{
				GetSeasonRedPointData(seasonId);
			}

			List<int> list;
			if (jbstxzRedDic.TryGetValue(seasonId, out list) && list.Count > 1 && list[1] > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Keyed by season id. Only GetSeasonRedPointData writes it, and Clear does not touch it.
		/// </summary>
		private Dictionary<int, List<int>> jbstxzRedDic = new Dictionary<int, List<int>>();
	}
}
