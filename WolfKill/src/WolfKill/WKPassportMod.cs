/*
 * Passport controller. It fetches banner, ranked (Duanwei), typed and logic passport data. It buys
 * passports for oneself or as gifts, buys levels, signs logic passports and claims rewards, all
 * through asynchronous GETs deserialized with Newtonsoft.Json. After a successful purchase, claim
 * or signing, the matching fetch method runs again, and that fetch is where its Refresh event is
 * dispatched and the red dot is updated. Per-passport red dots are stored in WKActivityMod through
 * SetPassportRed; the entry red dot is cached in isMainRed, which the banner fetch recomputes and
 * IsPassportRed reads. A purchase whose toUserId is neither 0 nor the current user reloads that
 * user's gift list instead of the buyer's own data.
 */
using System;
using System.Collections.Generic;
using IxsaRa;
using Selrevio;
using UnityEngine;
using Newtonsoft.Json;

namespace WolfKill
{
    public class WKPassportMod : ModuleBase<WKPassportMod>
    {
        /// <summary>
        /// Cached entry red dot; only InitPassportRed writes it, so it stays false until a banner
        /// fetch succeeds.
        /// </summary>
        bool isMainRed;

        /// <summary>
        /// Underlying values run from 0 to 5 in declaration order; GetPassportColorType falls back
        /// to Avatar, which is 5.
        /// </summary>
        public enum PassportType
        {
            Duanwei,//段位
            Yijie,//一阶-紫
            Xueran,//学园-粉
            Feicheng,//非橙
            Saishi,//赛事-黄
            Avatar,//活动-橙
        }

        /// <summary>
        /// Keys 1, 3, 5 and 6 match passportColorDic, where each key has nine color strings, and
        /// they decide which types GetPassportColorType passes through unchanged.
        /// </summary>
        public readonly Dictionary<int, string> passportTypeDic = new Dictionary<int, string>()
        {
            {1,"purple"},
            {3,"pink"},
            {5,"yellow"},
            {6,"orange"},
        };

        //通行证卡颜色字典
        public readonly Dictionary<int, string[]> passportColorDic = new Dictionary<int, string[]>()
        {
            //基础：E2D7FC
            {1, new string[]
            {
                "#D8CDFF","#C8A0F8","#A973EC","#7964C3", "#7A48AF", "#6F48A0","#ECE9FF","#6C4A96","#6d2b91"
            } },
            //基础：FFDDEF
            {3, new string[]
            {
                "#FFBEDF","#F484BC","#E96C98","#BD5E8E", "#AB4277", "#982E53","#FFEBF5","#B7436C","#ab3d63"
            } },
            //基础：FFFFDE
            {5, new string[]
            {
                "#FFFFE8","#F7E5A1","#F2CE6E","#A9801F", "#9B6A00", "#A05001","#FFFFDF","#894A00","#D19033"
            } },
            //基础：FFE8A2
            {6, new string[]
            {
            "#FFCC87","#FFAD64","#F78D3C","#C37205", "#AF5200", "#B74F00","#FFFFDF","#894A00","#CA6920"
            } },
        };


        //获取通行证
        public void GetPassportBanner(bool needOpen = true, int openFrom = 0)
        {
            // The loading overlay is shown only when the main screen will open, and the callback
            // hides it under the same condition before the response is checked.
            if(needOpen) CommonUIUtils.ShowLoading(5, 10180006);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetPassportBannerList, "", (string json) =>
            {
                if (needOpen) CommonUIUtils.HideLoading();
                WKPassportBannerResponse response = JsonConvert.DeserializeObject<WKPassportBannerResponse>(json);

                // A null deserialization result stops here; a non-zero code shows the server
                // message as a toast instead.
                if (response == null) return;
                if (response.code == 0)
                {
                    //初始化入口红点
                    InitPassportRed(response.data.banners);
                    // Red dots are initialised from the banners even when needOpen is false, so a
                    // call with needOpen false only refreshes the entry red dot.
                    if (needOpen)
                    {
                        WKPassportMain.Ins.Open(null, null,response.data);
                    }
                }
                else 
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null, true);
        }

        //购买通行证
        public void BuyPassport(string goodsId, ActivityType actType, int actId, int toUserId = 0)
        {
            Debugger.Log($"BuyPassport goodsId = {goodsId}, actType = {actType}, actId = {actId}, toUserId = {toUserId}");
            // Pay's success callback closes the buy popup and then asks the server for the
            // passport status; toUserId is forwarded both to Pay and to that check.
            Singleton<WKPayMod>.Inst.Pay(goodsId.ToString(), () =>
            {
                WKPassportBuyPop._ins.Close();
                CheckPassportStatus(actType, actId, toUserId);
            }, toUserId);
        }


        void CheckPassportStatus(ActivityType actType, int actId, int toUserId = 0)
        {
            // The status URL gets the integer value of actType, then actId and toUserId; an empty
            // reply is ignored.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.CheckPassportStatus, (int)actType, actId, toUserId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response != null && response.code == 0)
                {
                    // toUserId 0 or the current user's id means a purchase for oneself: own data
                    // is refetched for Passport or LogicPassport, and any other actType refreshes
                    // nothing. Otherwise the purchase was a gift, so the recipient's gift list is
                    // reloaded and a success toast is shown.
                    if (toUserId == 0 || toUserId == WolfKillGame.Instance.GetUserID())
                    {
                        if (actType == ActivityType.Passport)
                        {
                            GetPassportTypesData(actId);
                        }
                        else if (actType == ActivityType.LogicPassport)
                        {
                            GetLogicPassportData(actId);
                        }
                    }
                    else
                    {
                        GetPassportGiftListByUid(toUserId);
                        CommonUIUtils.ShowToast("赠送成功");
                    }
                }
            }, null, true);
        }

        //领取通行证
        public void GetPassportReward(ActivityType actType, int actId)
        {
            // On success the common reward dialog opens, titled by string 10191020, with the
            // returned rewards. The passport is then refetched so its data and red dot reflect the
            // claim; only Passport and LogicPassport lead to a refetch.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetPassportRewards, (int)actType, actId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKCommonRewardResponse response = JsonConvert.DeserializeObject<WKCommonRewardResponse>(json);
                if (response != null && response.code == 0)
                {
                    WKCommonRewardParam param = new WKCommonRewardParam()
                    {
                        title = WkStrHelper.GetSafeStr(10191020),
                        rewardList = response.data
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);
                    if (actType == ActivityType.Passport)
                    {
                        GetPassportTypesData(actId);
                    }
                    else if (actType == ActivityType.LogicPassport)
                    {
                        GetLogicPassportData(actId);
                    }
                }
            }, null, true);
        }


        //段位通行证数据
        public void GetPassportDuanweiData(Action<object> openBcak = null)
        {
            // A loading overlay appears only when a callback is given; the refetches after
            // purchases and claims pass none.
            if (openBcak != null) CommonUIUtils.ShowLoading(5, 10180006);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetPassportDuanweiData, "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKPassportResponse response = JsonConvert.DeserializeObject<WKPassportResponse>(json);
                if (response != null && response.code == 0)
                {
                    CommonUIUtils.HideLoading();
                    // The callback runs once with the data and is then cleared from the captured
                    // variable.
                    openBcak?.Invoke(response.data);
                    openBcak = null;
                    //断位保存数据成功
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportDuanweiData", response.data);
                    // The ranked passport red dot is stored under DuanweiReward with id 0, and
                    // RefreshPassportToggleRed carries that same type and id as a two-element
                    // object array.
                    SetPassportRed(ActivityType.DuanweiReward, 0, response.data.redDot, out _);
                    //刷新主界面红点
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportToggleRed", new object[] { ActivityType.DuanweiReward, 0 });
                }
            }, null, true);
        }

        //购买段位通行证
        //toUserId: 0代表自己购买，大于0代表他人购买礼包
        public void BuyPassportDuanwei(string goodsId, int level, int toUserId = 0)
        {
            Debugger.Log($"BuyPassport goodsId = {goodsId}, actType = {ActivityType.DuanweiReward}, actId = 0, toUserId = {toUserId}");
            // Same pay-then-confirm flow as BuyPassport, but confirmation goes by level through
            // CheckPassportDuanweiStatus instead of by actType and actId.
            Singleton<WKPayMod>.Inst.Pay(goodsId.ToString(), () =>
            {
                WKPassportBuyPop._ins.Close();
                CheckPassportDuanweiStatus(level, toUserId);
            }, toUserId);
        }

        void CheckPassportDuanweiStatus(int level, int toUserId = 0)
        {
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.CheckPassportDuanweiStatus, level, toUserId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response != null && response.code == 0)
                {
                    // A purchase for oneself refetches the ranked data without a callback, so no
                    // overlay is shown; a gift reloads the recipient's gift list and shows a
                    // success toast.
                    if (toUserId == 0 || toUserId == WolfKillGame.Instance.GetUserID())
                    {
                        GetPassportDuanweiData();
                    }
                    else
                    {
                        GetPassportGiftListByUid(toUserId);
                        CommonUIUtils.ShowToast("赠送成功");
                    }
                }
            }, null, true);
        }

        //领取段位通行证
        public void GetPassportDuanweiReward()
        {
            // This URL takes no arguments; on success the rewards are shown in the common reward
            // dialog and the ranked data is refetched.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetPassportDuanweiRewards, "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKCommonRewardResponse response = JsonConvert.DeserializeObject<WKCommonRewardResponse>(json);
                if (response != null && response.code == 0)
                {
                    WKCommonRewardParam param = new WKCommonRewardParam()
                    {
                        title = WkStrHelper.GetSafeStr(10191020),
                        rewardList = response.data
                    };
                    DlgWkCommonReward._ins.Open(null, null, param);
                    GetPassportDuanweiData();
                }
            }, null, true);
        }


        //通行证数据 （学园、赛事、非橙、限时头像）
        public void GetPassportTypesData(int passportId, Action<object> openBcak = null)
        {
            // Works like GetPassportDuanweiData but is keyed by passportId: the red dot is saved
            // under ActivityType.Passport and passportId, and the data travels with
            // RefreshPassportTypesData.
            if (openBcak != null) CommonUIUtils.ShowLoading(5, 10180006);
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetPassportTypesData, passportId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKPassportResponse response = JsonConvert.DeserializeObject<WKPassportResponse>(json);
                if (response != null && response.code == 0)
                {
                    CommonUIUtils.HideLoading();
                    openBcak?.Invoke(response.data);
                    openBcak = null;
                    //该通行证保存数据成功
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportTypesData", response.data);
                    //新通行证保存红点信息
                    SetPassportRed(ActivityType.Passport, passportId, response.data.redDot, out _);
                    //刷新主界面红点
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportToggleRed", new object[] { ActivityType.Passport, passportId });
                }
            }, null, true);
        }

        //购买通行证等级
        public void BuyPassportLevel(int passportId, int level)
        {
            // On success the passport is refetched and wallet info is reloaded through
            // WkCurrencyMod; on failure the server message is shown.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.BuyPassportLevel, passportId, level), "", (string json) =>
            {
                 if (string.IsNullOrEmpty(json)) return;
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response.code == 0)
                {
                    GetPassportTypesData(passportId);
                    Singleton<WkCurrencyMod>.Inst.GetWallInfo();
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null, true);
        }

        //根据type获取彩色通行证颜色
        public int GetPassportColorType(int type)
        {
            // Returns type itself when passportTypeDic has it as a key, else
            // (int)PassportType.Avatar, which is 5. Example: 3 returns 3, and 2 returns 5.
            return passportTypeDic.ContainsKey(type) ? type : (int)PassportType.Avatar;
        }


        //逻辑通行证
        //暗夜通行证...黄金通行证
        public void GetLogicPassportData(int actId, Action<object> openBcak = null)
        {
            // Same pattern as GetPassportTypesData for logic passports: the red dot is kept under
            // LogicPassport and actId, and the data is sent with RefreshLogicPassportData.
            if (openBcak != null) CommonUIUtils.ShowLoading(5, 10180006);
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLogicPassportData, actId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKLogicPassportResponse response = JsonConvert.DeserializeObject<WKLogicPassportResponse>(json);
                if (response != null && response.code == 0)
                {
                    CommonUIUtils.HideLoading();
                    openBcak?.Invoke(response.data);
                    openBcak = null;
                    //该通行证保存数据成功
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshLogicPassportData", response.data);
                    //新通行证保存红点信息
                    SetPassportRed(ActivityType.LogicPassport, actId, response.data.redDot, out _);
                    //刷新主界面红点
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportToggleRed", new object[] { ActivityType.LogicPassport, actId });
                }
            }, null, true);
        }

        //逻辑通行证签约
        public void SignLogicPassport(int actId, int level)
        {
            // Signs the logic passport at the given level; success refetches that logic passport
            // and the wallet, and failure shows the server message.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SignLogicPassport, actId, level), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                if (response.code == 0)
                {
                    GetLogicPassportData(actId);
                    Singleton<WkCurrencyMod>.Inst.GetWallInfo();
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null, true);
        }
        

        //通行证 赠送礼包列表
        public void GetPassportGiftListByUid(int userId)
        {
            // Passes the gift package list for userId to listeners through
            // RefreshPassportGiftList; gift confirmations call this with the recipient's id.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetPassportGiftListByUserId, userId), "", (string json) =>
            {
                if (string.IsNullOrEmpty(json)) return;
                WKPassportGiftResponse response = JsonConvert.DeserializeObject<WKPassportGiftResponse>(json);
                if (response.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportGiftList", response.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null, true);
        }
        

        //初始化总通行证红点
        void InitPassportRed(List<WKPassportBanner> banners)
        {
            // isMainRed is reset first and set again if any banner is red, so an empty list clears
            // it. Each banner's actType integer is cast to ActivityType, and its sn serves as the
            // activity id. RefreshPassportRed is dispatched only after the loop, once the cached
            // value is final.
            isMainRed = false;
            for (int i = 0; i < banners.Count; i++)
            {
                SetPassportRed((ActivityType)banners[i].actType, banners[i].sn, banners[i].redDot, out bool isRed);
                if (isRed) isMainRed = true;
            }
            
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPassportRed");
        }

        //保存各个通行证的红点信息
        void SetPassportRed(ActivityType actType, int actId, PassportRedDot redDot, out bool isRed)
        {
            // A passport is red when any of its three pending counts is positive; for example,
            // counts 0, 2 and 0 give true. The result goes to WKActivityMod and is also returned
            // through isRed.
            isRed = redDot.hasDailyTaskRewardNum > 0 || redDot.hasPassportRewardNum > 0 || redDot.hasSeasonTaskRewardNum > 0;

            Singleton<WKActivityMod>.Inst.SetRed(actType, actId, isRed);
        }

        //通行证总红点信息
        public bool IsPassportRed()
        {
            // The daily flag under the key "passport" from WkCommonMod wins; otherwise the cached
            // banner result is returned.
            if (WkCommonMod.IsEverydayRed("passport")) return true;
            return isMainRed;
        }
    }
}
