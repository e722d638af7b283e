/*
 * Claims mission rewards from the server, refreshing passport data for passport missions, and
 * returns a copy of a mission list sorted by status.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio;
using UnityEngine;
using Newtonsoft.Json;

namespace WolfKill
{
    public class WkMissionMod : ModuleBase<WkMissionMod>
    {
        //领取节奖励key
        public void GetMissionReward(MissionActType actType, int actId, int mid)
        {
            // The URL takes actId, the integer value of actType and then mid, in that order. On
            // success the goods are shown in the common reward dialog, and a Passport mission
            // refetches that passport's data; a failure shows the server message.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetMissionReward, actId, (int)actType, mid), "",
            (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKMissionDataResponse response = JsonConvert.DeserializeObject<WKMissionDataResponse>(json);
                if(response.code == 0)
                {
                    WKCommonRewardParam param = new WKCommonRewardParam()
                    {
                        title = WkStrHelper.GetSafeStr(10191020),
                        rewardList=response.data.goods
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);
                    if (actType == MissionActType.Passport)
                    {
                        Singleton<WKPassportMod>.Inst.GetPassportTypesData(actId);
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null, true);
        }

        public void SortMissionList(List<WKMission> list, out List<WKMission> resultList)
        {
            // Sorts a copy, so list itself is left as it was. Status 1 comes first, then 0, then
            // the other statuses in ascending order; for example, statuses 2, 0, 1 sort as 1, 0,
            // 2. List.Sort is not stable, so missions with equal status may change their relative
            // order.
            resultList = new List<WKMission>(list);
            resultList.Sort((WKMission a, WKMission b) => 
            {
                int aOrder = SortOrder(a.status);
                int bOrder = SortOrder(b.status);
                return aOrder - bOrder;
            });
        }

        int SortOrder(int status)
        {
            if (status == 0)
            {
                return 1;
            }
            if (status == 1)
            {
                return 0;
            }
            return status;
        }
    }
}
