/*
 * Routes activity entry points and keeps per-activity red-dot flags. Open either opens an
 * activity's dialog or, when it is already open, pushes new data into it; GetData fetches an
 * activity's data through the passport module and passes it to the callback. Red-dot flags sit in
 * a two-level map keyed by activity type and id.
 */
using Newtonsoft.Json;
using IxsaRa;
using System;
using System.Collections.Generic;
using Selrevio;
using UnityEngine;

namespace WolfKill
{
    /// <summary>
    /// 运营活动入口统一方法
    /// </summary>
    public class WKActivityMod : ModuleBase<WKActivityMod>
    {
        //活动红点枚举及红点逻辑
        public Dictionary<ActivityType, Dictionary<int, bool>> redDic = new Dictionary<ActivityType, Dictionary<int, bool>>();
        /// <summary>
        /// Creates the inner map on first use; the net effect is that the flag for this type and id
        /// ends up as isRed, whether new or existing.
        /// </summary>
        public void SetRed(ActivityType actType, int actId, bool isRed)
        {
            if (!redDic.ContainsKey(actType))
            {
                redDic.Add(actType, new Dictionary<int, bool>());
            }

            if (!redDic[actType].ContainsKey(actId))
            {
                redDic[actType].Add(actId, isRed);
            }

            redDic[actType][actId] = isRed;
        }

        /// <summary>
        /// Returns false for any type or id never set.
        /// </summary>
        public bool IsRed(ActivityType actType, int actId)
        {
            return redDic.ContainsKey(actType) && redDic[actType].ContainsKey(actId) && redDic[actType][actId];
        }

        /// <summary>
        /// Activity types not listed in the switch do nothing.
        /// </summary>
        public void Open(ActivityType actType, int actId, Transform trs, object param = null)
        {
            switch (actType)
            {
                //段位奖励
                case ActivityType.DuanweiReward:
                    WKPassportDuanwei._ins.Open(null, trs, param);
                    if(!WKPassportDuanwei._ins.m_OnOpen)
                    {
                        WKPassportDuanwei._ins.Open(null, trs, param);
                    }
                    else
                    {
                        WKPassportDuanwei._ins.SetPassportData(param as WKPassportData);
                    }
                    break;
                //新战令
                case ActivityType.Passport:
                    // When closed, the dialog opens with the object array [actId, param]; when
                    // already open, only the data is replaced, with param cast to WKPassportData,
                    // which gives null if it is another type.
                    if(!WKPassportTypes._ins.m_OnOpen)
                    {
                        WKPassportTypes._ins.Open(null, trs, new object[] { actId, param });
                    }
                    else
                    {
                        WKPassportTypes._ins.SetPassportData(actId, param as WKPassportData);
                    }
                    break;
                //战令-功能性战令
                case ActivityType.LogicPassport:
                    if (!WKLogicPassport._ins.m_OnOpen)
                    {
                        WKLogicPassport._ins.Open(null, trs, new object[] { actId, param });
                    }
                    else
                    {
                        WKLogicPassport._ins.SetActivityData(actId, param as WKLogicPassportData);
                    }
                    break;

                // Gift opens its shop dialog every time and then requests recommended players.
                case ActivityType.Gift:
                    DlgWKShop_Gift._ins.Open(null, trs, param);
                    Singleton<WKShopMod>.Inst.GetRecommendPlayers();
                    break;
            }
        }

        //获取数据
        public void GetData(ActivityType actType, int actId, System.Action<object> callBack = null)
        {
            switch (actType)
            {
                case ActivityType.DuanweiReward:
                    Singleton<WKPassportMod>.Inst.GetPassportDuanweiData(callBack);
                    break;
                case ActivityType.Passport:
                    Singleton<WKPassportMod>.Inst.GetPassportTypesData(actId, callBack);
                    break;
                case ActivityType.LogicPassport:
                    Singleton<WKPassportMod>.Inst.GetLogicPassportData(actId, callBack);
                    break;
                // Gift makes no request; the callback receives the array [actId] at once.
                case ActivityType.Gift:
                    callBack?.Invoke(new object[] { actId });
                    break;
            }
        }
    }
}
