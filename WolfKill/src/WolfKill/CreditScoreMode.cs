/*
 * Handles credit-score and player-report flows. It sends report, report-reason, review and
 * credit-purchase requests as HTTP GETs, and uses RoomMod.IsMatching to choose between contest and
 * normal endpoints. It also reacts to server push messages about complaints and insufficient
 * credit. When a push says credit is insufficient, the figures are stored in credit_InSufficient
 * with a pending flag, so the low-score dialog can be reopened later. The purchase request
 * computes its amount from that stored snapshot, so OpenCreditScoreLow must have run before
 * SendCsplatformBuyCreditScoreReq.
 */
using Selrevio;
using Newtonsoft.Json;
using IxsaRa;

using LE_API_WK = LE_API_WolfKill;
using UnityEngine;

namespace WolfKill
{
    public class CreditScoreMode : ModuleBase<CreditScoreMode>
    {
        /// <summary>
        /// Last insufficient-credit snapshot; stays null until OpenCreditScoreLow receives a valid
        /// push message, and is kept after the flag is cleared.
        /// </summary>
        private Credit_InSufficient credit_InSufficient;
        // 购买信用分不足
        public bool isInsufficientCredit = false;

        public override void Init()
        {
            base.Init();

            // Push listeners exist only outside luxury mode, so Dispose repeats the same check
            // before unregistering.
            if (!WolfKillGame.Instance.IsLuxury)
            {
                MsgHandler.RegisterListener(MsgId.ScroomComplaintResp, OnScroomComplaintResp);
                MsgHandler.RegisterListener(MsgId.ScinsufficientCreditScore, OnScinsufficientCreditScore);
                MsgHandler.RegisterListener(MsgId.SccontestComplaintResp, OnSccontestComplaintResp);
            }
        }

        public override void Dispose()
        {
            if (!WolfKillGame.Instance.IsLuxury)
            {
                MsgHandler.UnRegisterListener(MsgId.ScroomComplaintResp, OnScroomComplaintResp);
                MsgHandler.UnRegisterListener(MsgId.ScinsufficientCreditScore, OnScinsufficientCreditScore);
                MsgHandler.UnRegisterListener(MsgId.SccontestComplaintResp, OnSccontestComplaintResp);
                base.Dispose();
            }
        }

        public override void Clear()
        {
            base.Clear();
        }

        // 获取举报原因
        public static void GetReportInfo()
        {
            // 普通房
            string _GET_URI = string.Format(LE_API_WK.credit_GetReportInfo);

            // In a contest match the contest reason list replaces the normal one.
            if(Singleton<RoomMod>.Inst.IsMatching())
            {
                // 金标赛
                _GET_URI = string.Format(LE_API_WK.Saishi_GetReportInfo); 
            }

            Debugger.LogError("111111111  客户端 获取 举报原因  ："+_GET_URI);
            // A null body or a nonzero code is dropped silently and no event fires, so the UI
            // keeps whatever it showed before; a success dispatches the parsed response as
            // "ReportReason".
            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                CreditScoreReportResponse response = JsonConvert.DeserializeObject<CreditScoreReportResponse>(data);
                if (response == null || response.code != 0)
                {
                    return;
                }

                // 刷新界面
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ReportReason", response);
            }, null);
            
            Debugger.LogError("2222222222 客户端 获取 举报原因 :" + _GET_URI);
        }

        // 提交举报
        public void Report(string roomNum, int reportUid, int opsCode, int reportSeat)
        {

            // Routing is decided by the room state at call time, not by the caller; both paths
            // send the same four values into their endpoint templates.
            if(Singleton<RoomMod>.Inst.IsMatching())
            {
                Report_Saishi(roomNum,reportUid,opsCode,reportSeat);
            }else{
                Report_Normal(roomNum,reportUid,opsCode,reportSeat);
            }
        }

        // 提交举报
        private void Report_Normal(string roomNum, int reportUid, int opsCode, int reportSeat)
        {

            string _GET_URI = string.Format(LE_API_WK.credit_Report, roomNum, reportUid, opsCode, reportSeat);

            // Only success is logged; a failed normal report gives the player no feedback, unlike
            // the contest path.
            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                CreditScoreReportResponse response = JsonConvert.DeserializeObject<CreditScoreReportResponse>(data);
                if (response.code == 0)
                {
                    Debugger.Log(response.message);
                }
            }, null);
        }

        // 提交 金标赛 举报
        private void Report_Saishi(string roomNum, int reportUid, int opsCode, int reportSeat)
        {

            string _GET_URI = string.Format(LE_API_WK.SaishiJubao, roomNum, reportUid, opsCode, reportSeat);

            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                if (response.code == 0)
                {
                    Debugger.Log(response.message);
                }else{
                    // Contest failures surface the server message as a toast.
                    CommonUIUtils.ShowToast(response.message);
                }
            }, null);
        }

        // 回复举报申诉通知
        private void OnScroomComplaintResp(object obj)
        {
            SCRoomComplaintResp msg = obj as SCRoomComplaintResp;
            if (msg == null)
                return;

            // The complaint message is handed to the check dialog, whose answer is expected to
            // come back through RequestSureInfo.
            DlgWKCreditCheck.Ins.Open(null, null, msg);
        }

        // 请求举报确认
        public void RequestSureInfo(string roomNum, int reporterUserId, int beReporterUserId, int opsCode, int reportSeat, int agree)
        {
            // The six arguments fill the credit_Check template in order, with agree last.
            string _GET_URI = string.Format(LE_API_WK.credit_Check, roomNum, reporterUserId, beReporterUserId, opsCode, reportSeat, agree);

            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                CreditScoreReportResponse response = JsonConvert.DeserializeObject<CreditScoreReportResponse>(data);
                if (response.code == 0)
                {
                    Debugger.Log("操作成功 ");
                }
            }, null);
        }

         // 金标赛国服举报审核
        public void JinBiaoSaiRequestSureInfo(string roomNum, int agree)
        {
            // Contest review sends only the room and the agree value; failures are shown as a
            // toast.
            string _GET_URI = string.Format(LE_API_WK.SaishiShenhe, roomNum,agree);

            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                WKCommonResponse response = JsonConvert.DeserializeObject<WKCommonResponse>(data);
                if (response.code == 0)
                {
                    Debugger.Log("操作成功 ");
                }else
                {
                     CommonUIUtils.ShowToast(response.message);
                }
            }, null);
        }

        // 金标赛举报申诉通知
        private void OnSccontestComplaintResp(object obj)
        {
            SCContestComplaintResp msg = obj as SCContestComplaintResp;
            if (msg == null)
                return;

            // Unlike the normal complaint, this only raises an event and opens no dialog here.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("JinbiaoSai_Jubao_Shenhe",  msg);
        }

        // 充值信用分
        public void SendCsplatformBuyCreditScoreReq()
        {
            // The amount bought is exactly the shortfall: with minBuyCreditScore 80 and
            // currentScore 60, it requests 20. credit_InSufficient must already be set by
            // OpenCreditScoreLow.
            string _GET_URI = string.Format(LE_API_WK.credit_Buy, 2, credit_InSufficient.minBuyCreditScore - credit_InSufficient.currentScore, IxsaRa.Singleton<RoomMod>.Inst.RoomID);

            HttpRequestUtil.AsyncGet(_GET_URI, "", (string data) =>
            {
                CreditScoreReportResponse response = JsonConvert.DeserializeObject<CreditScoreReportResponse>(data);
                if (response.code == 0)
                {
                    DlgWkMessage._ins.Open(null, null, "购买成功 ");
                }else{
                    DlgWkMessage._ins.Open(null, null, response.message);
                }

                // The low-score dialog closes whether or not the purchase succeeded, after the
                // result message opens.
                DlgWKCreditScoreLow.Ins.Close();
            }, null);
        }

        // 信用分不足
        private void OnScinsufficientCreditScore(object obj)
        {
            // Notices are ignored while a contest was entered from the hall, so neither the dialog
            // nor the stored snapshot is touched.
            if(Singleton<SaishiMod>.Inst.IsSaishiFromHall())
            {
                return;
            }
            Debugger.LogError("服务器 信用分不足提醒");
            OpenCreditScoreLow(obj);
        }

        public void OpenCreditScoreLow(object obj)
        {
            // Any other message type leaves the field and the flag unchanged and opens nothing.
            SCInsufficientCreditScore upDate = obj as SCInsufficientCreditScore;

            if (upDate != null)
            {
                // This local shadows the field and is only copied into it on the next lines, so a
                // stale snapshot is replaced as a whole.
                Credit_InSufficient credit_InSufficient = new Credit_InSufficient();
                credit_InSufficient.currentScore = upDate.NowCreditScore;
                credit_InSufficient.minBuyCreditScore = upDate.MinimumCreditScore;
                credit_InSufficient.costType = upDate.CostType;
                credit_InSufficient.price = upDate.Price;
                this.credit_InSufficient = credit_InSufficient;
                // Marks a pending notice so ExcuteInsufficientCreditScroe can show the dialog
                // again once.
                isInsufficientCredit = true;

                DlgWKCreditScoreLow.Ins.Open(null, null, credit_InSufficient);
            }
        }

        // 执行信用分不足操作


        public void ExcuteInsufficientCreditScroe()
        {
            if(Singleton<SaishiMod>.Inst.IsSaishiFromHall())
            {
                return;
            }

            // Without a pending notice or stored data there is nothing to show.
            if (!this.isInsufficientCredit || this.credit_InSufficient == null )
                return;

            DlgWKCreditScoreLow.Ins.Open(null, null, this.credit_InSufficient);

            // Clearing only the flag means a second call does nothing, while the snapshot stays
            // for a later purchase.
            this.isInsufficientCredit = false;
        }
    }
}
