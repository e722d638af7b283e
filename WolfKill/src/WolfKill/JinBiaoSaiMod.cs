/*
 * Keeps client-side state for one match mode, whose type and id come from SaishiMod, and wraps its
 * HTTP calls: home data, sign-up, credit purchase, revive, reward claim and a record report. Each
 * call sends a query string through HttpRequestUtil.AsyncGet and deserializes the JSON reply with
 * Newtonsoft. A non-zero code shows the server message as a toast; on success the reply is stored
 * and a named event is dispatched through LE_Event_Mgr for the views. Three socket listeners,
 * registered in Init and removed in Dispose, fill kJinjiInfo, kDuanweiInfo and KMatchSession and
 * raise the needShow flags that other code reads. Revive chains into a silent sign-up, and a
 * reward claim chains into a home-data refresh.
 */
using System;
using Selrevio;
using Newtonsoft.Json;
using UnityEngine;
using LitJson;
using SelveVia;
using System.IO;
using Common;

namespace WolfKill
{
    public class JinBiaoSaiMod : IxsaRa.ModuleBase<JinBiaoSaiMod>
    {
        public bool needShowRevive = false;
        /// <summary>
        /// Both home-data requests send this as hasReward=1. Only GetJinBiaoSaiHomeData resets it
        /// to false, so a _Rank request made first still sends 1.
        /// </summary>
        public bool needShowReward = false;
        public bool needShowWin = false;
        /// <summary>
        /// Set to true on every star update; nothing in this class sets it back to false.
        /// </summary>
        public bool needShowStarDW = false;

        //金标赛服务器赛的 匹配返回值中（龙灵赛type=30）session传递给战绩
        public int KMatchSession = 0;

        /// <summary>
        /// Holds the latest SCWWCSPromoted message. Each new message replaces it, and this class
        /// never clears it.
        /// </summary>
        public SCWWCSPromoted kJinjiInfo;

        public SCWWFightStarUpdate kDuanweiInfo;

        /// <summary>
        /// Stays null until the first successful home-data reply, then holds the latest one.
        /// Sign-up result type 7 reads the revive cost type and price from it.
        /// </summary>
        public JinBiaoSai_HomeData kHomeData;

        /// <summary>
        /// A successful sign-up (result type 0) sets this to true. While it is true,
        /// GetJinBiaoSaiHomeData still stores new data but does not ask the main view to redraw.
        /// </summary>
        public bool isPipei = false;

        /// <summary>
        /// Read from SaishiMod on every access rather than cached, so it always follows that
        /// module's current value.
        /// </summary>
        private int kMatchId
        {
            get { return SaishiMod.Inst.kMatchId; }
        }

        /// <summary>
        /// Sent as the type parameter on every request this class makes.
        /// </summary>
        private int kMatchType
        {
            get { return SaishiMod.Inst.kMatchType_JBS; }
        }
    
        public override void Init()
        {
            base.Init();

            // Dispose makes the same IsLuxury check, so listeners are unregistered only in builds
            // where they were registered.
            if (WolfKillGame.Instance.IsLuxury) return;

            MsgHandler.RegisterListener(MsgId.Scwwchampionships, OnReceiveChampionships);
            MsgHandler.RegisterListener(MsgId.Scwwcspromoted, OnReceivePromotedInfo);
            MsgHandler.RegisterListener(MsgId.ScwwfightStarUpdate, OnReceiveStarDwInfo);
        }

        public override void Dispose()
        {
            base.Dispose();

            if (WolfKillGame.Instance.IsLuxury) return;

            MsgHandler.UnRegisterListener(MsgId.Scwwchampionships, OnReceiveChampionships);
            MsgHandler.UnRegisterListener(MsgId.Scwwcspromoted, OnReceivePromotedInfo);
            MsgHandler.UnRegisterListener(MsgId.ScwwfightStarUpdate, OnReceiveStarDwInfo);

        }
        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// Only the sign-up request uses this. Its callback hides the loading overlay before
        /// checking the reply.
        /// </summary>
        private void ShowWaitLoad()
        {
            CommonUIUtils.ShowLoading(15f, 10180006);
        }

        private void HideWaitLoad()
        {
            CommonUIUtils.HideLoading();
        }

        public void GetJinBiaoSaiHomeData()
        {
            // The query always sends matchId=0.
            int matchId = 0;
            int hasReward = needShowReward ? 1 : 0;
            // The flag is cleared before the reply arrives, so it is lost even if the request then
            // fails.
            needShowReward = false;
            // Example: with kMatchType 5 and the reward flag set, the query is
            // "&type=5&hasReward=1&matchId=0".
            string parm = string.Format("&type={0}&hasReward={1}&matchId={2}", kMatchType, hasReward, matchId);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSai_GetHomeData, parm, (string json) =>
            {
                // An empty reply is treated as a request failure and gets the generic toast.
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }

                // A parse failure is only logged, and kHomeData keeps its previous value.
                try
                {
                    JinBiaoSai_HomeRoot _homeData = JsonConvert.DeserializeObject<JinBiaoSai_HomeRoot>(json);
                    if (_homeData.code == 0)
                    {
                        if (_homeData.data != null)
                        {
                            kHomeData = _homeData.data;

                            // While matching is under way, the data is refreshed without redrawing
                            // the main view.
                            if(!isPipei)
                                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_RefreshMainView");

                        }
                    }
                    else
                    {
                        CommonUIUtils.ShowToast(_homeData.message);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            });

        }

        /// <summary>
        /// Sends the same request as GetJinBiaoSaiHomeData, but it leaves needShowReward set and
        /// always raises the rank refresh event, whether or not isPipei is set.
        /// </summary>
        public void GetJinBiaoSaiHomeData_Rank()
        {
            int matchId = 0;
            int hasReward = needShowReward ? 1 : 0;
            string parm = string.Format("&type={0}&hasReward={1}&matchId={2}", kMatchType, hasReward, matchId);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSai_GetHomeData, parm, (string json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }

                try
                {
                    JinBiaoSai_HomeRoot _homeData = JsonConvert.DeserializeObject<JinBiaoSai_HomeRoot>(json);
                    if (_homeData.code == 0)
                    {
                        if (_homeData.data != null)
                        {
                            kHomeData = _homeData.data;
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_RefreshRankInfo");
                        }
                    }
                    else
                    {
                        CommonUIUtils.ShowToast(_homeData.message);
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            });
        }

        /// <summary>
        /// The ignore parameter is always false. exchange is passed on as given. showSignUp only
        /// controls the success toast.
        /// </summary>
        public void JinBiaoSai_SignUp(bool exchange = false,bool showSignUp = true)
        {
            bool ignore = false;

            ShowWaitLoad();
            // string.Format writes bools as "True"/"False". Example:
            // "&type=5&exchange=False&ignore=False".
            string parm = string.Format("&type={0}&exchange={1}&ignore={2}", kMatchType, exchange, ignore);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSai_SignUp, parm, (string json) =>
            {
                // The loading overlay is hidden before any check, so it is also dismissed when the
                // reply is empty.
                HideWaitLoad();
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                JinBiaoSaiSignUp_RootResponse _data = JsonConvert.DeserializeObject<JinBiaoSaiSignUp_RootResponse>(json);
                if (_data.code == 0)
                {
                    if (_data.data != null)
                    {
                        // The server's result type selects the client reaction.
                        switch (_data.data.type)
                        {
                            case -1:
                                CommonUIUtils.ShowToast(_data.data.desc);
                                break;
                            case 0:
                                // JinBiaoSai_RequestRevive passes false here, so after a revive
                                // only the revive toast appears.
                                if (showSignUp)
                                    CommonUIUtils.ShowToast(10191011);
                                isPipei = true;
                                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_SignUpSuccess");
                                break;
                            case 1:
                                CommonUIUtils.ShowToast(_data.data.desc);
                                break;
                            case 2:
                            // Types 2 and 3 share the cost confirmation dialog and its server
                            // text.
                            case 3:
                                DlgWkJinBiaoSai_Tips_Cost._ins.Open(null, null, _data.data.desc);
                                break;
                            case 4:
                                // ios充值
                                DlgWKIosRecharge._ins.Open(null, null, 1);
                                break;
                            case 5:
                                //信誉分低的提示
                                SaishiMod.Inst.ShowCreditScoreLow(_data.data.insufficientCreditScore);
                                break;
                            case 6:
                                CommonUIUtils.ShowToast(_data.data.desc);
                                break;
                            case 7:
                                //金标赛连死复活确认弹框
                                object[] objects = new object[]{ kHomeData.reviveCostType ,kHomeData.revivePrice };
                                DlgWkJinBiaoSai_Tips_Revive._ins.Open(null, null, objects);
                                break;
                            // Unknown result types are ignored without feedback.
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(_data.message);
                }
            });
        }

        public void JinBiaoSai_BuyCredit(Jbs_InsufficientCreditScore creditInfo)
        {
            // The request URL comes from the credit_Buy format, filled with 2, the credit
            // shortfall and the room id. Example: a minimum of 80 and a current score of 65 give
            // 15.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.credit_Buy,2,creditInfo.minimumCreditScore- creditInfo.nowCreditScore,RoomMod.Inst.RoomID.ToString()), "", (string data) =>
            {
                CreditScoreReportResponse response = JsonConvert.DeserializeObject<CreditScoreReportResponse>(data);
                if (response.code == 0)
                {
                    CommonUIUtils.ShowToast(10191038);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
                // Raised after either toast, whatever the reply code.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_BuyCreditSucc");
            }
              );
        }

        public void JinBiaoSai_RequestRevive()
        {
            //金标赛续一场暂时不需要这个参数
            string parm = string.Format("&type={0}&select={1}", kMatchType, 1);
            // The select parameter is fixed at 1.
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSai_Revive, parm, (string data) =>
            {
                WKCommonResponse _data = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                if (_data.code == 0)
                {
                    CommonUIUtils.ShowToast(10191039);
                    //金标赛复活  在服务器中重新匹配
                    SaishiMod.Inst.SendContinueGame();

                    //金标赛复活  在服务器中重新匹配
                    JinBiaoSai_SignUp(false,false);
                }
                else
                {
                    CommonUIUtils.ShowToast(_data.message);
                }
            });
        }

        public void JinBiaoSai_GetReward()
        {
            string parm = string.Format("&type={0}", kMatchType);
            HttpRequestUtil.AsyncGet(LE_API_WolfKill.JinBiaoSai_TakeRewards, parm, (string data) =>
            {
                JinBiaoSai_RewardRoot _data = JsonConvert.DeserializeObject<JinBiaoSai_RewardRoot>(data);
                if (_data.code == 0)
                {
                    CommonUIUtils.ShowToast(10191040);
                    // The event carries the reward data for display. The home data is then fetched
                    // again so the stored state shows the reward as taken.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinBiaoSai_GetRewardInfo", _data.data);
                    GetJinBiaoSaiHomeData();
                }
                else
                {
                    CommonUIUtils.ShowToast(_data.message);
                }
            });
        }



        public void JinBiaoSai_ScoreRedReport()
        {
            // The reply is ignored, and no query parameters are sent.
            HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JinBiaoSai_RecordRed), "", (string data) =>
            {
            });
        }


        

        public void OpenJinbiaosaiMain()
        {
            // Records an analytics event for the current kMatchId before the dialog opens.
            DaDianSystem.DaDian(new MatchEvent<int>(kMatchId), "wolfkill_match", "wolfkill_match", "");//大地 打点

            // The dialog opens before the data arrives. It redraws when JinBiaoSai_RefreshMainView
            // is dispatched, which does not happen while isPipei is set.
            DlgWkJinBiaoSai_Main._ins.Open();
            GetJinBiaoSaiHomeData();
        }

        private void OnReceiveChampionships(object obj)
        {
            // Any other message type is ignored, and the stored session stays unchanged.
            SCWWChampionships scInfo = obj as SCWWChampionships;
            if (scInfo == null) return;
            KMatchSession = scInfo.Session;
        }

        private void OnReceivePromotedInfo(object obj)
        {
            SCWWCSPromoted scInfo = obj as SCWWCSPromoted;
            if (scInfo == null) return;
            kJinjiInfo = scInfo;

            // Starts from the low-memory setting. When IsImport is set, the checks below can still
            // turn it off.
            needShowWin = !AppConst.isLowMemMode;  //使用低模式进程为空，  
            if (AppConst.IsImport)
            {
                //玩家包名是 试玩包传过来的 515
                if (CommonUtils.GetAppVersion() == 515 )
                {
                    needShowWin = false;
                    // Returns early, so the resource check below is skipped for this version.
                    return;
                }
                //分包金标赛时间线资源判断
                string filePath = AppConst.resourcesPath + "res_reswolfkill_timelinenew_jinbiaosai";
                // The check runs only when msImportTotal is false. A missing file is reported once
                // per message and turns off needShowWin.
                if (!AppConst.msImportTotal && !File.Exists(filePath))
                {
                    //大地上报
                    DaDianSystem.DaDian(new KeyValueEvent<string, string>("res_reswolfkill_timelinenew_jinbiaosai", "资源res_reswolfkill_timelinenew_jinbiaosai未下载"),
                        "wolf_game", "wolf_game", "");

                    needShowWin = false;
                }
            }

        }

        private void OnReceiveStarDwInfo(object obj)
        {
            SCWWFightStarUpdate scInfo = obj as SCWWFightStarUpdate;
            if (scInfo == null) return;
            kDuanweiInfo = scInfo;
            needShowStarDW = true;
        }

        /// <summary>
        /// The threshold is 30: for example, 29 gives icon1, and 30 or more gives icon2.
        /// </summary>
        public string GetDuanweiIcon(int dwNum)
        {
            if (dwNum >= 30)
            {
                return "img_jbsdw_zhanshen_icon2";
            }
            else
            {
                return "img_jbsdw_zhanshen_icon1";
            }
        }

    }
}
