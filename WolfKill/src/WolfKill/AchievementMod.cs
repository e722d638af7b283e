/*
 * Fetches achievement data over HTTP and passes successful results to the UI through named events
 * on the shared event manager, instead of returning them. OpenAchievement stores the caller's
 * index, starts the home-data request and then opens the main achievement dialog straight away, so
 * the dialog gets its data later through the "Achievement_RefreshMainView" event. Each request
 * callback handles an empty reply, a zero code and a non-zero code in the same way.
 */
using System;
using IxsaRa;
using Selrevio;
using Newtonsoft.Json;
using UnityEngine;

namespace WolfKill
{
    public class AchievementMod : ModuleBase<AchievementMod>
    {
        /// <summary>
        /// Index passed to OpenAchievement, kept for other code to read; Clear resets it to 0.
        /// </summary>
        public int fromIdx;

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
            fromIdx = 0;
            base.Clear();
        }

        //打开成就界面
        public void OpenAchievement(int idx = 0)
        {
            // Stored first, so its value is in place before the request starts and the dialog
            // opens.
            fromIdx = idx;
            GetAchievementHomeData();
            DlgWkAchievementMain._ins.Open();
        }

        #region 成就接口请求

        //请求 狼人成就首页面
        public void GetAchievementHomeData()
        {
            // The query string is empty. In the callback, an empty reply shows a fixed toast, code
            // 0 dispatches the refresh event, and any other code shows the server's message; a
            // parse error is only logged.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.Achievement_GetHomeData, "", (json) => {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                try
                {
                    var resultMsg = JsonConvert.DeserializeObject<AchievementRoot>(json);
                    // Code 0 with null data does nothing at all: no event and no toast.
                    if (resultMsg.code == 0)
                    {
                        if (resultMsg.data != null)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Achievement_RefreshMainView", resultMsg.data);
                        }
                    }
                    else
                    {
                        CommonUIUtils.ShowToast(resultMsg.message);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }, null);
        }

        //请求 领取成就奖励
        public void GetAchievementReward(int cjSn)
        {
            // Builds the query fragment; for example, cjSn 12 gives "&cjSn=12".
            var param = string.Format("&cjSn={0}", cjSn);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.Achievement_GetReward, param, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                try
                {
                    var resultMsg = JsonConvert.DeserializeObject<AchievementRewardRoot>(json);
                    if (resultMsg.code == 0)
                    {
                        if (resultMsg.data != null)
                        {
                            // The payload pairs the requested cjSn with the reward data, so
                            // listeners know which achievement it belongs to: objs[0] is the int
                            // and objs[1] is the data.
                            object[] objs = new object[] { cjSn, resultMsg.data };
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Achievement_GetReward", objs);
                        }
                    }
                    else
                    {
                        CommonUIUtils.ShowToast(resultMsg.message);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }, null);
        }

        #endregion
    }

    #region 成就 数据结构
    /// <summary>
    /// 头像数据
    /// </summary>
    public class AvatarNetData
    {
        public int Uid;
        public string Data;
        public bool IsDefault;
        public int Sex;
    }
    #endregion
}
