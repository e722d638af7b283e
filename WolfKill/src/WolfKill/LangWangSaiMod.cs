/*
 * Drives the LangWangSai match screen: opening the main dialog, loading home data into kHomeData,
 * claiming pending rewards and signing up, all for the match id held by SaishiMod at call time.
 * Views are told through LE_Event_Mgr events, mostly with null payloads, and read kHomeData
 * themselves. Clear restores chat-room parameters saved in kRoomChatInfo and drops the cached home
 * data.
 */
using LitJson;

namespace WolfKill
{
	public class LangWangSaiMod : IxsaRa.ModuleBase<LangWangSaiMod>
	{
        public LangWangSaiMain_Data kHomeData;
        /// <summary>
        /// This is read from SaishiMod on every access, so each request uses the match id current
        /// when it is built.
        /// </summary>
        private int kMatchId => IxsaRa.Singleton<SaishiMod>.Inst.kMatchId;
        public SaiShiCommonBackHallData kRoomChatInfo;
        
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
            // When room chat info was saved, its type id, channel name and cid are written back
            // into the global game parameters. The field is then nulled so the restore happens
            // once.
            if (kRoomChatInfo != null)
            {
                AppConst._gameParamInfo["typeId"] = kRoomChatInfo.typeId;
                AppConst._gameParamInfo["chanelName"] = kRoomChatInfo.channelName;
                WolfKillGame.msCid = kRoomChatInfo.cid;
                kRoomChatInfo = null;
            }
            kHomeData = null;
			base.Clear();
		}

        public void OpenLangwangsaiMain()
        {
            // The dialog opens before any data arrives; GetLangWangSaiHomeData fills it later
            // through the refresh event.
            DaDianSystem.DaDian(new MatchEvent<int>(kMatchId), "wolfkill_match", "wolfkill_match");

            DlgWkLangWangSai_Main._ins.Open();
            GetLangWangSaiHomeData();
        }

        public void GetLangWangSaiHomeData(bool isRank = false)
        {
            // type is fixed at 0; isRank only chooses which refresh event fires after the reply.
            string data = $"&matchId={kMatchId}&type={0}";

            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.LangWangSai_GetHomeData, data, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                LangWangSaiMain_Root response = Newtonsoft.Json.JsonConvert.DeserializeObject<LangWangSaiMain_Root>(json);
                if (response.code == 0)
                {
                    if (response.data != null)
                    {
                        // kHomeData is replaced only on code 0 with non-null data; otherwise the
                        // previous data stays.
                        kHomeData = response.data;

                        if (isRank)
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LangWangSai_RefreshRankInfo", null);
                        }
                        else
                        {
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LangWangSai_RefreshMainView", null);
                        }
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        public void LangWangSai_GetReward()
        {
            string args = $"&matchId={kMatchId}";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.LangWangSai_TakeOtherRewards, args, (data) =>
            {
                // These callbacks check the deserialized object for null instead of checking the
                // raw string.
                LangWangSaiDayReward2Response response = Newtonsoft.Json.JsonConvert.DeserializeObject<LangWangSaiDayReward2Response>(data);
                if (response == null)
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                if (response.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LangWangSai_GetRewardInfo", response.data);

                    // This requires kHomeData to have been loaded already. The flag is cleared
                    // locally before LangWangSai_RefreshBottom fires, with no new home request.
                    kHomeData.showTakeRewards = false;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LangWangSai_RefreshBottom", null);
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }

        public void LangWangSai_RequestSignUp(bool exchange = false)
        {
            // The bool is interpolated as True or False.
            string args = $"&matchId={kMatchId}&exchange={exchange}";

            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.LangWangSai_RequestGoGame, args, (data) =>
            {
                LangWangSaiMain_SignUpRoot response = Newtonsoft.Json.JsonConvert.DeserializeObject<LangWangSaiMain_SignUpRoot>(data);
                if (response == null)
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                if(response.code == 0)
                {
                    // data.type picks the outcome. -1, 1 and 6 toast desc, 0 signals success, and
                    // 2 and 3 open the cost tips dialog with desc. 4 opens the recharge dialog,
                    // and 5 shows the low credit score prompt with insufficientCreditScore. Other
                    // values do nothing.
                    switch (response.data.type)
                    {
                        case -1:
                            CommonUIUtils.ShowToast(response.data.desc);
                            break;
                        case 0:
                            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LangWangSai_SignUpSuccess", null);
                            break;
                        case 1:
                            CommonUIUtils.ShowToast(response.data.desc);
                            break;
                        case 2:
                        case 3:
                            DlgWkJinBiaoSai_Tips_Cost._ins.Open(null, null, response.data.desc);
                            break;
                        case 4: //金额不足，请充值
                            DlgWKIosRecharge._ins.Open(null, null, (int)IOSRECHARGE_MODE.NORMAL);
                            break;
                        case 5:
                            IxsaRa.Singleton<SaishiMod>.Inst.ShowCreditScoreLow(response.data.insufficientCreditScore);
                            break;
                        case 6: //存在未完成的比赛
                            CommonUIUtils.ShowToast(response.data.desc);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    CommonUIUtils.ShowToast(response.message);
                }
            });
        }
    }
}
