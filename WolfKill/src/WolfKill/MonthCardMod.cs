/*
 * Wraps the month-card HTTP endpoints and turns their JSON replies into UI events and dialogs.
 * Each public method builds a URL from an LE_API_WolfKill format string and sends an async GET.
 * Its callback parses the reply, drops null or failed responses, then opens a dialog or dispatches
 * an event. Actions that change card state finish with GetMonthCardInfo(true). That call's reply
 * goes through "MonthCardInfoUpdate" to OnMonthCardInfoUpdate, which reduces the card list to the
 * single "MonthCardNewInfo" flag. The module's only state is the event subscription added in Init
 * and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BestHTTP.JSON.LitJson;
using Newtonsoft.Json;
using IxsaRa;
using Selrevio;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace WolfKill
{
    public class MonthCardMod : ModuleBase<MonthCardMod>
    {
        public override void Init()
        {
            base.Init();
            // Dispose removes this same handler, so a disposed module stops recomputing the
            // new-info flag.
            LE_Single<LE_Event_Mgr>.Get().AddEvent("MonthCardInfoUpdate", OnMonthCardInfoUpdate);
        }
        public override void Dispose()
        {
            base.Dispose();
            LE_Single<LE_Event_Mgr>.Get().DelEvent("MonthCardInfoUpdate", OnMonthCardInfoUpdate);
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Reduces a card list to one boolean. Example: cards [{status 1, dailyRewardsStatus 1, no
        /// showNew}, {status 1, dailyRewardsStatus 0}] fail both tests on the first card and pass
        /// the first test on the second, so the flag is true. A payload that is not
        /// MonthCardInfoData leaves the flag false.
        /// </summary>
        private static void OnMonthCardInfoUpdate(object obj)
        {
            var flag = false;
            if (obj is MonthCardInfoData data)
            {
                foreach (var item in data.data)
                {
                    if (item.status == 1 && item.dailyRewardsStatus == 0)
                    {
                        flag = true;
                        break;
                    }
                    // Reached only when the first test failed for this card; a single reward with
                    // showNew set is enough.
                    if (item.dailyRewards.Any(reward => reward.showNew))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            // Dispatched whether the flag is true or false, so listeners can also turn the
            // indicator off.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MonthCardNewInfo", flag);
        }

        /// <summary>
        /// With update false, it shows loading and opens DlgWKMonthCard with the reply. With update
        /// true, it is silent and dispatches "MonthCardInfoUpdate". The other methods in this class
        /// use the silent form to refresh after a server-side change.
        /// </summary>
        public static void GetMonthCardInfo(bool update = false)
        {
            if (!update) {
                CommonUIUtils.ShowLoading(10.0f, 10180006);
            }
            var url = String.Format(LE_API_WolfKill.GetMonthCardInfo, GetPlatform());
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                // Hidden in both modes and before the code check, so a failed reply does not leave
                // the loading indicator up.
                CommonUIUtils.HideLoading();
                Debugger.Log("GetMonthCardInfo response:" + data);
                var rsp = JsonConvert.DeserializeObject<MonthCardInfoData>(data);
                // A null or nonzero-code reply opens nothing, dispatches nothing and shows no
                // error.
                if (null == rsp || rsp.code != 0) {
                    return;
                }
                if (update)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MonthCardInfoUpdate",rsp);
                }
                else
                {
                    DlgWKMonthCard.Ins.Open(null, null, rsp);
                }
            });
            // The request is already in flight when this is logged, so the response log can come
            // before or after it.
            Debugger.Log("GetMonthCardInfo request:" + url);
        }

        // 设置已选择列表
        public static void SetSelectedReward(int packageId, int vipType, string selectedRewards) {
            // Parsed with LitJson's untyped mapper. The code is compared as text, so only "0"
            // counts as success; any other code shows the server's "message" in a dialog.
            var url = String.Format(LE_API_WolfKill.SetSelectedReward, packageId, vipType, selectedRewards);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("SetSelectedReward response:" + data);
                var rsp = JsonMapper.ToObject(data);
                if (null == rsp) {
                    return;
                }
                if (rsp["code"].ToString() == "0") {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SetSelectedRewardSuccess", true);
                } else {
                    DlgWkMessage._ins.Open(null, null, rsp["message"].ToString());
                }
            });
            Debugger.Log("SetSelectedReward request:" + url);
        }

        // 领取每日奖励
        public static void TakeDailyReward(int vipType) {
            // The platform value comes from GetPlatform.
            var url = String.Format(LE_API_WolfKill.TakeDailyReward, GetPlatform(), vipType);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("TakeDailyReward response:" + data);
                var rsp = JsonConvert.DeserializeObject<MonthCardDailyReward>(data);
                if (null == rsp || rsp.code != 0) {
                    return;
                }
                // Each server reward becomes a CommonReward_OneItem that keeps only its icon and
                // count.
                var reward = rsp.data.Select(item => new CommonReward_OneItem {icon_url = item.icon, num = item.num}).ToList();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("TakeDailyRewardInfo", reward);
                // The balance may have changed, so "MoneyUpdate" is sent with no payload. A silent
                // refresh then recomputes the new-info flag through OnMonthCardInfoUpdate.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate");
                // 刷新数据
                GetMonthCardInfo(true);
            });
            Debugger.Log("TakeDailyReward request:" + url);
        }

        // 赠送子卡前 检查可否赠送
        public static void CheckPayByDiamond(int diamondPackageId, int goodsId, int vipType, int toUserId = 0) {
            // goodsId is not part of the query. It is used only for the store-payment branch and
            // its success event, and toUserId 0 means no recipient.
            var url = String.Format(LE_API_WolfKill.CheckPayByDiamond, diamondPackageId, vipType, toUserId);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("CheckPayByDiamond response:" + data);
                // Only code and message are read from the reply. Codes other than -1, -2 and 0 do
                // nothing, and so give the user no feedback.
                var rsp = JsonConvert.DeserializeObject<MonthCardDailyReward>(data);
                if (null == rsp) {
                    return;
                }
                
                switch (rsp.code) {
                    case -1: // 账户钻石数量不足 请充值
                        DlgWkMessage._ins.Open(null, null, rsp.message);
                        break;
                    case -2: { // 需要购买子卡
                        // Code -2 pays through WKPayMod with goodsId. On completion it does the
                        // same refresh and "PayByDiamondSuccess" event as a self-purchase in
                        // PayByDiamond.
                        Singleton<WKPayMod>.Inst.Pay(goodsId.ToString(), () =>
                        {
                            GetMonthCardInfo(true);
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PayByDiamondSuccess", goodsId);
                        }, toUserId, null);
                        break;
                    }
                    case 0: // 用钻石支付
                        // Code 0 asks for confirmation first, and only the confirm callback pays.
                        // Note that diamondPackageId is passed as PayByDiamond's goodsId. Example:
                        // CheckPayByDiamond(5, 9, 1, 0) → confirm → PayByDiamond(5, 0).
                        CommonUIUtils.ShowDialogCommon(WkStrHelper.GetSafeStr(20000005), 10180002, 10180001, () => {
                            PayByDiamond(diamondPackageId, toUserId);
                        });
                        break;
                }
            });
            Debugger.Log("CheckPayByDiamond request:" + url);
        }

        // 赠送 或者 购买
        public static void PayByDiamond(int goodsId, int toUserId = 0) {
            // toUserId 0 means buying for oneself; any other value sends the package as a gift to
            // that user.
            var url = String.Format(LE_API_WolfKill.PayByDiamond, goodsId, toUserId);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("PayByDiamond response:" + data);
                var rsp = JsonMapper.ToObject(data);
                if (null == rsp) {
                    return;
                }
                // The server message is shown whenever it is present, including on success.
                if (null != rsp["message"]) {
                    DlgWkMessage._ins.Open(null, null, rsp["message"].ToString());
                }
                if (rsp["code"].ToString() == "0") {
                    // 成功
                    if (toUserId == 0) {
                        // A self-purchase changes the card list, so it refreshes and announces. A
                        // gift closes the present dialog instead, and both paths then send
                        // "MoneyUpdate".
                        GetMonthCardInfo(true);
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PayByDiamondSuccess", goodsId);
                    } else {
                        DlgWKMonthPresent.Ins.Close();
                    }
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MoneyUpdate");
                }
            });
            Debugger.Log("PayByDiamond request:" + url);
        }

        public static void RecommendPlayers(Datum packageData, bool update = false) {
            var url = String.Format(LE_API_WolfKill.RecommendPlayers);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("RecommendPlayers response:" + data);
                var rsp = JsonConvert.DeserializeObject<MonthCardRecommendPlayer>(data);
                if (null == rsp || rsp.code != 0) {
                    return;
                }
                var players = new List<ItemData>();
                // A null or empty player list still produces an empty list, which is dispatched or
                // passed to the dialog.
                if (rsp.data.players != null && rsp.data.players.Count > 0)
                {
                    players.AddRange(rsp.data.players.Select(player => new ItemData { ID = player.userId, IconPath = player.avatar, Desc = player.userName }));
                }

                // update true refreshes an open present dialog through "SearchUserUpdate", the
                // same event SearchUser uses. update false opens the dialog with object[]
                // {packageData, players}, in that order.
                if (update) {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SearchUserUpdate", players);
                } else {
                    DlgWKMonthPresent.Ins.Open(null, null, new object[] {packageData, players});
                }
            });
            Debugger.Log("RecommendPlayers request:" + url);
        }

        // 查找玩家
        public static void SearchUser(int searchUserId) {
            var url = String.Format(LE_API_WolfKill.SearchUser, searchUserId);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("SearchUser response:" + data);
                var rsp = JsonConvert.DeserializeObject<MonthCardPlayerSearch>(data);
                // Unlike the other handlers, this one does not check the code. Any reply without
                // data dispatches an empty list, which replaces the list shown.
                if (null == rsp) {
                    return;
                }
                var players = new List<ItemData>();
                if (rsp.data != null) {
                    // Mapped into the same ItemData shape as RecommendPlayers: userId→ID,
                    // headImg→IconPath, nickName→Desc.
                    var player = new ItemData { ID = rsp.data.userId, IconPath = rsp.data.headImg, Desc = rsp.data.nickName };
                    players.Add(player);
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SearchUserUpdate", players);
            });
            Debugger.Log("SearchUser request:" + url);
        }

        public static void CloseVipCardUI(int vipType, int index) {
            var url = String.Format(LE_API_WolfKill.CloseVipCardUI, vipType, index);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("CloseVipCardUI response:" + data);
                var rsp = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                // Success only triggers a silent refresh; failure does nothing.
                if (null == rsp || rsp.code != 0) {
                    return;
                }
                GetMonthCardInfo(true);
            });
            Debugger.Log("CloseVipCardUI request:" + url);
        }

         public static void LookedVipCardReward(int vipType, int index) {
            var url = String.Format(LE_API_WolfKill.LookedVipCardReward, vipType, index);
            HttpRequestUtil.AsyncGet(url, "", (string data) => {
                Debugger.Log("LookedVipCardReward response:" + data);
                // Same handling as CloseVipCardUI: success triggers a silent refresh, and failure
                // does nothing.
                var rsp = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                if (null == rsp || rsp.code != 0) {
                    return;
                }
                GetMonthCardInfo(true);
            });
            Debugger.Log("LookedVipCardReward request:" + url);
        }

        // 平台 1 安卓 2 IOS
        private static int GetPlatform() {
            // Constant, so every request built with GetPlatform sends the same value.
            return 2;
        }

        public static bool GetRedState() {
            // Returns true without any network call while the PlayerPrefs key is 0 or unset.
            // Otherwise it starts a silent refresh and returns false; the real state then arrives
            // later through "MonthCardNewInfo".
            if (PlayerPrefs.GetInt("PlayerPrefsMonthCardOpened", 0) == 0) {
                return true;
            } else {
                GetMonthCardInfo(true);
                return false;
            }
        }       
    }
}
