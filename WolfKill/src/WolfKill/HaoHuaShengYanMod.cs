/*
 * Requests the luxury-room tournament's data from the web API for the match id SaishiMod currently
 * holds, deserializing each JSON reply into a root with code, message and data. A nonzero code
 * shows the server's message as a toast and stops there. Otherwise the home data or the member
 * list is kept here, and named events through LE_Event_Mgr tell the dialog to refresh. Sign-up and
 * start-game replies carry a second verdict in data.type.
 */
using System.Collections.Generic;
using IxsaRa;
using Newtonsoft.Json;

namespace WolfKill
{
    /// <summary>
    /// The luxury rooms' tournament (HaoHuaShengYan), as LangWangSaiMod and JinBiaoSaiMod hold theirs:
    /// it asks the web API for the home data, the rewards, the room's members and the sign-up, keeps
    /// what comes back, and tells the main dialog through its events.
    /// </summary>
    public class HaoHuaShengYanMod : ModuleBase<HaoHuaShengYanMod>
    {
        /// <summary>
        /// This is read from SaishiMod on every request rather than copied, so each call uses
        /// whatever match SaishiMod holds at that moment.
        /// </summary>
        private int kMatchId => Singleton<SaishiMod>.Inst.kMatchId;

        /// <summary>
        /// This is set only by a successful home-data reply with non-null data, for any page type,
        /// so main and ranking requests overwrite each other. It is null after Clear until such a
        /// reply arrives.
        /// </summary>
        public HaoHuaShengYanMainData kHomeData;

        /// <summary>The room members who may play for the team (the lineup list).</summary>
        public List<HaoHuaShengYanMemberInfo> czMemberList = new List<HaoHuaShengYanMemberInfo>();

        public override void Clear()
        {
            kHomeData = null;
            czMemberList.Clear();
            base.Clear();
        }

        /// <summary>
        /// The dialog opens before the type 0 request is sent, and the reply arrives later, so the
        /// dialog is open without kHomeData until HaoHuaShengYan_RefreshMainView fires.
        /// </summary>
        public void OpenHaoHuaShengYanMain()
        {
            DlgWkHaoHuaShengYan_Main._ins.Open();
            GetHaoHuaShengYanHomeData(0, false);
        }

        /// <summary>type 0 is the main page, 1 and 2 the team and the player ranking.</summary>
        public void GetHaoHuaShengYanHomeData(int type, bool isRank)
        {
            // These args are appended to the endpoint; for example, matchId 12 and type 1 give
            // "&matchId=12&type=1".
            string args = $"&matchId={kMatchId}&type={type}";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.HaoHuaShengYan_GetHomeData, args, (json) =>
            {
                // An empty reply shows a toast by text id and sends no event.
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10191037);
                    return;
                }
                var response = JsonConvert.DeserializeObject<HaoHuaShengYanMainRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                // A success code with no data leaves the previous kHomeData in place and sends no
                // event.
                if (response.data == null) return;
                kHomeData = response.data;
                // Both events carry null, so listeners read kHomeData; isRank only chooses which
                // view is refreshed.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(isRank ? "HaoHuaShengYan_RefreshRankInfo" : "HaoHuaShengYan_RefreshMainView", null);
            });
        }

        public void GetReward()
        {
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.HaoHuaShengYan_TakeRewards, $"&matchId={kMatchId}", (json) =>
            {
                var response = JsonConvert.DeserializeObject<HaoHuaShengYanRewardsRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                // The reward data travels only as this event's payload and is not kept here; the
                // bottom bar is told to refresh afterwards.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_GetRewardInfo", response.data);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_RefreshBottom", null);
            });
        }

        /// <summary>The members the owner may put in the lineup; the dialog shows them (RefreshChuZhan).</summary>
        public void GetSignUpMembers()
        {
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.HaoHuaShengYan_GetMemberList, $"&matchId={kMatchId}", (json) =>
            {
                var response = JsonConvert.DeserializeObject<HaoHuaShengYanMemberRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                // Null data becomes an empty list, so listeners never get null. The field is
                // replaced rather than refilled, so a reference taken earlier still points at the
                // old list.
                czMemberList = response.data ?? new List<HaoHuaShengYanMemberInfo>();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_RefreshChuZhan", czMemberList);
            });
        }

        /// <summary>Signs the team up with the chosen members (their uids, comma separated).</summary>
        public void RequestSignUp(string uids)
        {
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.HaoHuaShengYan_SignUp, $"&matchId={kMatchId}&uids={uids}", (json) =>
            {
                var response = JsonConvert.DeserializeObject<HaoHuaShengYan_SignUpRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                // Code 0 only means the request was handled; data.type 0 is success, and any other
                // value shows the server's desc instead.
                if (response.data.type == 0)
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_SignUpSuccess", null);
                else
                    CommonUIUtils.ShowToast(response.data.desc);
            });
        }

        /// <summary>Goes to this week's game of the signed-up team.</summary>
        public void SignUpGame_HHSY()
        {
            // Here the match id is formatted into the endpoint itself and the args are empty.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.HaoHuaShengYan_StartGameSignUp, kMatchId), "", (json) =>
            {
                var response = JsonConvert.DeserializeObject<HaoHuaShengYan_SignUpRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                if (response.data.type == 0)
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_StartGameSuccess", null);
                else
                    CommonUIUtils.ShowToast(response.data.desc);
            });
        }

        public void GetMembersDetailInfo()
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.HaoHuaShengYan_GetMembersInfo, kMatchId), "", (json) =>
            {
                var response = JsonConvert.DeserializeObject<HaoHuaShengYan_MembersInfoRoot>(json);
                if (response.code != 0)
                {
                    CommonUIUtils.ShowToast(response.message);
                    return;
                }
                // The members' details are passed only as the event payload and are not kept.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("HaoHuaShengYan_GetMembersInfoSucc", response.data);
            });
        }
    }
}
