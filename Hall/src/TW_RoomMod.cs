/*
 * Keeps this client's state for the voice chat room it is in: the room info, the seats on the mic,
 * seat applications, teams, the last gifts and the volume samples gathered for reporting. Init
 * registers four room-socket listeners and Dispose removes the same four. Each listener parses the
 * JSON payload of its message, updates the module's collections where needed, and passes the
 * result on as a named event through LE_Event_Mgr for the UI to act on. The channel handler
 * switches on the message's sub-type and handles dozens of kinds of push this way. Volume samples
 * are added under a lock while the room's VolumeLog is 1, and CheckVolumeReport sends the gathered
 * batch as an HTTP GET once reportTime seconds have passed since the last send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using Common.Config;
using DG.Tweening;
using Game;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleJSON;
using IxsaRa;
using Selrevio;
using Selrevio.Const;
using Selrevio.Enum;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Hall;

public partial class TW_RoomMod : ModuleBase<TW_RoomMod>
{
    #region 房间状态
    /// <summary>The room this client is in, as the room-info request answered it; null outside a room.</summary>
    public LoginRoomInfoData RoomInfo;
    /// <summary>The id of the room GetRoomInfo last asked for.</summary>
    public int Cid;
    /// <summary>The room entered before this one.</summary>
    public int LastCid;
    /// <summary>What WolfKill does with the private-chat list in its own rooms; the game sets it.</summary>
    public Action DealWKEventFunc = delegate { };
    /// <summary>How the current room was entered; GetRoomInfo keeps it for the socket login.</summary>
    public EnterRoomType enterRoomType = EnterRoomType.None;
    /// <summary>While true the volume report keeps running.</summary>
    public bool InRoom;
    /// <summary>Room info answered so far, by room id.</summary>
    public Dictionary<int, LoginRoomInfoData> m_RoomInfoDataDict = new Dictionary<int, LoginRoomInfoData>();

    /// <summary>The seats on the mic by position (1 is the host's), in ascending position.</summary>
    public Dictionary<int, WheatResponse> m_WheatList = new Dictionary<int, WheatResponse>();
    /// <summary>Position to uid of each seat.</summary>
    public Dictionary<int, int> m_SeatDic = new Dictionary<int, int>();
    /// <summary>Users asking for a seat on the mic.</summary>
    public List<UserInfoResponsedData> m_ApplyList = new List<UserInfoResponsedData>();

    /// <summary>The teams of the room and the same teams by fid.</summary>
    public List<ChatRoomTeamData> m_TeamInfoList = new List<ChatRoomTeamData>();
    public Dictionary<int, ChatRoomTeamData> m_TeamInfoDic = new Dictionary<int, ChatRoomTeamData>();
    /// <summary>The members of the current team and the same members by position.</summary>
    public List<TeamUserData> m_TeamUserList = new List<TeamUserData>();
    public Dictionary<int, TeamUserData> m_TeamUserDic = new Dictionary<int, TeamUserData>();
    /// <summary>Live types whose team rooms are song rooms.</summary>
    private List<int> _checkSongRoomLiveTypeList = new List<int>();

    /// <summary>The last gift shown for each gift id.</summary>
    public Dictionary<int, ShowGiftResponse> GiftIdToInfoDic = new Dictionary<int, ShowGiftResponse>();
    /// <summary>The last auction gift update.</summary>
    public AucGiftData m_aucGifData;
    public GetWkRoomInfoResponse _WkRoomInfoResponse;
    private ChatCreateTeamMsgData _chatCreateTeamMsgData;
    /// <summary>
    /// Unlike the collections around it, this stack has no initializer, so it is null until
    /// something assigns it and any reader must allow for that.
    /// </summary>
    private Stack<InviteMsg> _inviteMsgStack;
    /// <summary>Player data answered so far, by uid.</summary>
    private Dictionary<int, string> cachePlayerInfo = new Dictionary<int, string>();

    /// <summary>What RecordCreateInfo keeps for the created team's publish message.</summary>
    private string _areaname;
    private string _levelname;
    private string _descStr;
    private string _tagName;
    private int _fleetnum;

    /// <summary>Private chats for the room's banner: all of them, and the newest three.</summary>
    private List<MessageUserData> _data = new List<MessageUserData>();
    public List<MessageUserData> PrivateChatMessageUserDataList = new List<MessageUserData>();
    private int _savedPrivateListCount;

    /// <summary>Speaking volumes gathered for the next report, every reportTime seconds.</summary>
    private List<ReportVolumeData> userVolumeDatas = new List<ReportVolumeData>();
    /// <summary>
    /// Guards userVolumeDatas: adding a sample, clearing the list, and the serialize-then-clear
    /// step in CheckVolumeReport all take this lock, so a batch is never read while it is being
    /// changed.
    /// </summary>
    private readonly object volumeReportLocker = new object();
    /// <summary>
    /// One cached one-second wait that StartVolumeReport2 yields on each pass, so the coroutine
    /// does not build a new WaitForSeconds on every tick.
    /// </summary>
    private readonly WaitForSeconds volumeReportWait = new WaitForSeconds(1f);
    /// <summary>
    /// Seconds between two reports, copied from RoomInfo.VolumeTime when a report loop starts.
    /// Until then it is 0, and with 0 CheckVolumeReport sends on almost any call, because
    /// reportDateTime plus zero seconds is already in the past.
    /// </summary>
    private int reportTime;
    /// <summary>
    /// Time of the last report check that passed the time test. It starts at construction, so the
    /// first report waits a full reportTime from then.
    /// </summary>
    private DateTime reportDateTime = DateTime.Now;

    private readonly System.Text.StringBuilder _SB = new System.Text.StringBuilder();
    #endregion

    /// <summary>The room socket's messages this module reads: the seat list, the seat
    /// applications, the channel's pushes and the texts.</summary>
    public override void Init()
    {
        base.Init();
        // Each listener added here has a matching removal in Dispose that uses the same method
        // group. Keep the pairs matched, or a disposed module goes on receiving room messages.
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.WHEATLIST, OnWheatListRecv);
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.APPLY_WHEAT, OnApplyListRecv);
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.SETCHANNEL, OnJoinChannelRecv);
        AMessageProcess.AddMessageListenerNet((int)Selrevio.Enum.MsgType.MSG_36, OnReceiveMsg36);
    }

    public override void Dispose()
    {
        base.Dispose();
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.WHEATLIST, OnWheatListRecv);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.APPLY_WHEAT, OnApplyListRecv);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.SETCHANNEL, OnJoinChannelRecv);
        AMessageProcess.DelMessageListenerNet((int)Selrevio.Enum.MsgType.MSG_36, OnReceiveMsg36);
    }

    /// <summary>The users asking for a seat, as the server lists them.</summary>
    private void OnApplyListRecv(NetResponse response)
    {
        // Each message replaces the whole list instead of merging into it. The event then tells
        // the UI to redraw from m_ApplyList.
        m_ApplyList = JsonConvert.DeserializeObject<List<UserInfoResponsedData>>(response.data.ToString());
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefrenshWheatApplyList", null);
    }

    /// <summary>The room's captain holds the hall (the room info says so).</summary>
    public bool IsHallCaptain => RoomInfo != null && RoomInfo.IsHallCaptain == 1;

    /// <summary>The wolf-kill team room and the song-show room, by the room's live kind.</summary>
    public bool isWKRoom() => RoomInfo != null && RoomInfo.Live == (int)LoginRMRespone.ROOM_WK;

    public bool isCJRoom() => RoomInfo != null && RoomInfo.Live == (int)LoginRMRespone.ROOM_CJ;

    /// <summary>Top VIPs (12 and up) can be neither muted nor kicked.</summary>
    public bool VipCoundNotBanOrTick(int vip) => vip >= 12;

    /// <summary>
    /// The captain's task window pops at most once a day for each user: callback gets true the
    /// first time on a local day, false after.
    /// </summary>
    public void CheckCaptainTasKWindowsCD(Action<bool> callback)
    {
        // The key includes the uid, so two accounts on one device each get their own daily pop-up.
        string key = "CaptainTaskWindowCD_" + Store.userData.uid;
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        // A missing key returns "", which never equals a date string. The first call for a user is
        // therefore always true. Example: a pop at 23:59 stores that day's date, and a call at
        // 00:01 sees a new date and shows again.
        bool show = PlayerPrefs.GetString(key, "") != today;
        if (show)
        {
            // The date is stored before the callback runs, so a call made from inside the callback
            // already gets false.
            PlayerPrefs.SetString(key, today);
        }
        callback?.Invoke(show);
    }

    /// <summary>Closes the room's dialogs and opens again the page the room hid when it opened.</summary>
    public void CloseChatroomAndOpenLastPage()
    {
        // All nine room dialogs are closed whichever one was open. The caller does not need to
        // know the room kind.
        DlgChatRoom._ins.Close();
        DlgSongRoom._ins.Close();
        DlgKTVRoom._ins.Close();
        DlgGroupRoom._ins.Close();
        DlgAuctionRoom._ins.Close();
        DlgChorusRoom._ins.Close();
        DlgGameRoomTruthOrDare._ins.Close();
        DlgGameRoomNationalGames._ins.Close();
        DlgGameRoomLoveTree._ins.Close();
        // The page to restore is always read from DlgChatRoom, whatever kind of room was shown.
        // Any value not listed here opens the home page.
        switch (DlgChatRoom._ins.RoomHidePage)
        {
            case RoomCurrentHidePage.My: DlgMy._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.Search: DlgSearch._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.Setting: DlgSetting._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.Announcement: DlgAnnouncement._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.ChatSetting: DlgChatSetting._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.SysMessage: DlgSysMessage._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.Shop: DlgShoppingMall._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.Foot: DlgMyFoot._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.MidPage: DlgMidPage._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.MidPageChangjian: DlgMidPageChangjian._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.GangUp: DlgGangUpPage_New._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.SquarePage: DlgSquarePage._ins.Open(null, null, null); break;
            case RoomCurrentHidePage.SquareLabelPage: DlgSquareLabelPage._ins.Open(null, null, null); break;
            default: DlgHomePage._ins.Open(null, null, null); break;
        }
    }

    private void OnJoinChannelRecv(NetResponse response)
    {
        // response.type carries the sub-kind of the channel push. Most cases only parse data into
        // a typed object and dispatch it under an event name, and listeners elsewhere do the real
        // work.
        MsgTypeSetChannel msgEventType = (MsgTypeSetChannel)response.type;
        switch (msgEventType)
        {
            case MsgTypeSetChannel.CHARM:
                var charmResponseData = JsonConvert.DeserializeObject<CharmResponse>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SET_CHARM",charmResponseData);
                break;
            case MsgTypeSetChannel.WOLFINVATE:
                WolfInvateDataResponse wolfInvateDataResponse = JsonConvert.DeserializeObject<WolfInvateDataResponse>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHAT_WOLF_INVATE_MSG",wolfInvateDataResponse);
                break;
            case MsgTypeSetChannel.CHAT_ENTER:
                ChatEnterMsgResponseData chatEnterResponseData = JsonConvert.DeserializeObject<ChatEnterMsgResponseData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_ENTER", chatEnterResponseData);
                // One enter message raises two events, one for the chat line and one for the entry
                // effect.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CHAT_ENTER_MSG_SVGA", chatEnterResponseData);
                break;
            // Both barrage kinds share one payload type and one event, so listeners cannot tell
            // them apart by event name.
            case MsgTypeSetChannel.GIFT_BOX_BARRAGE:
            case MsgTypeSetChannel.GIFT_BARRAGE:
                GiftBarrageData giftBarrageData = JsonConvert.DeserializeObject<GiftBarrageData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SHOW_GIFT_BARRAGE", giftBarrageData);
                break;
            case MsgTypeSetChannel.FULL_SCREENGIFT:
                // The raw response is passed on unparsed, so the listener must read response.data
                // itself.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SHOW_FULLSCREEN_GIFT", response);
                break;
            case MsgTypeSetChannel.GIFT_CONFESSION:
                ConfessionData confessionData = JsonConvert.DeserializeObject<ConfessionData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_CONFESSION", confessionData);
                break;
            case MsgTypeSetChannel.ROOM_TYPE_CHANGE:
                LoginRoomInfoData loginRoomInfoData = JsonConvert.DeserializeObject<LoginRoomInfoData>(response.data.ToString());
                // ChangeRoomTemplate receives both the parsed room info and the same JSON as a
                // string.
                ChangeRoomTemplate(loginRoomInfoData, response.data.ToString());
                break;
            case MsgTypeSetChannel.GameTruthPunishment:
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnGetPunishmentPower", response);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.CHAT_ACCOUNT_KICKED_OUT:
                // The room is left before the toast is shown. The server's activemsg is used when
                // present, and a fixed local message otherwise, including when the payload parses
                // to null.
                AccountKickedOutExitRoom();

                var accountKickedResponse = JsonConvert.DeserializeObject<AccountKickedOutResponse>(response.data.ToString());
                if(accountKickedResponse != null && !string.IsNullOrEmpty(accountKickedResponse.activemsg))
                {
                    UIHallUtils.ShowToast(accountKickedResponse.activemsg);
                }
                else
                {
                    UIHallUtils.ShowToast("系统检测到您最近30分钟没有活跃，请您积极在厅内开车发言");
                }
                break;
            case Selrevio.Enum.MsgTypeSetChannel.CHAT_SVGA:
                var svagResponseData = JsonConvert.DeserializeObject<WheatSvga>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SEND_EXPRESSION_TO_WHEAT", svagResponseData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.WHEAT_TEXT_EMOTE:
                var textResponseData = JsonConvert.DeserializeObject<WheatTextExpression>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SEND_TEXT_EXPRESSION_TO_WHEAT", textResponseData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.FightRecord:
                // A fight record is turned into an image chat line. Its nickname, medal, image and
                // ratio are copied into an ImageMsgResponseData with a white name color, so it
                // takes the same UI_CHAT_IMAGE path as a normal image message.
                ThumbData thumbData = JsonConvert.DeserializeObject<ThumbData>(response.data.ToString());
                ImageMsgResponseData responseData = new ImageMsgResponseData();
                Userinfo userInfoData = new Userinfo();
                userInfoData.nickname = thumbData.nickname;
                userInfoData.medal = thumbData.medal;
                userInfoData.color = "#FFFFFF";
                responseData.userinfo = userInfoData;
                responseData.image = thumbData.image;
                responseData.ratio = thumbData.ratio.ToString();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_IMAGE", responseData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.OrderSongInRoom:
                OrderSongMsg orderSongDateMsg = JsonConvert.DeserializeObject<OrderSongMsg>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_ORDERSONG_MSG", orderSongDateMsg);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.SignTipRoom:
                SignTipData signReadData = JsonConvert.DeserializeObject<SignTipData>(response.data.ToString());
                UIHallUtils.ShowToast("请不要忘记打卡哦");
                break;
            case Selrevio.Enum.MsgTypeSetChannel.LUCKYMONEYRAINTEXT:
                LuckyMoneyPackageTextData msgLuckyMoneyText = JsonConvert.DeserializeObject<LuckyMoneyPackageTextData>(response.data.ToString());
                string str = string.Empty;
                // msg_u3d is used as it stands when it is set. Otherwise the HTML in msg is
                // converted: messages that begin with that exact span prefix go through
                // ConvertHtmlToRichText, and all others go through ConvertHtmlToRichText2.
                if (string.IsNullOrEmpty(msgLuckyMoneyText.msg_u3d))
                {
                    if (msgLuckyMoneyText.msg.StartsWith("<span style='color:#FFF360'>"))
                    {
                        str = Utils.ConvertHtmlToRichText(msgLuckyMoneyText.msg);
                    }
                    else
                    {
                        str = Utils.ConvertHtmlToRichText2(msgLuckyMoneyText.msg);
                    }
                }
                else
                {
                    str = msgLuckyMoneyText.msg_u3d;
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_WELCOME_MSG", str);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.LUCKYMONEYRAIN:
                LuckyMoneyPackageData msgLuckyMoneyRain = JsonConvert.DeserializeObject<LuckyMoneyPackageData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHATROOM_LUCKYMONEY_RAIN", msgLuckyMoneyRain);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.LUCKYMONEYMAXPACKAGE:
                LuckyMoneyMaxData msgLuckyMoneyMax = JsonConvert.DeserializeObject<LuckyMoneyMaxData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CHAT_LUCKYMONEY_MSG", msgLuckyMoneyMax);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.TEAM_INVITATION:
                InviteMsg msgInvite = JsonConvert.DeserializeObject<InviteMsg>(response.data.ToString());
                ProcessInviteMsg(msgInvite);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.TEAM_ENTER_GAME:
                Msg33_Sub89_EnterGame msgEnterGame = JsonConvert.DeserializeObject<Msg33_Sub89_EnterGame>(response.data.ToString());
                ProcessTeamEnterGame(msgEnterGame);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.RECEIVE_WHEAT_INVITE:
                // On accept, the seats are checked first, and only when they are not full does the
                // client agree to its own seat with AgreeWheat(uid, 3). The reject button has no
                // action.
                UIHallUtils.ShowMessageBox("", "主持邀请您上麦", () =>
                {
                    if (Singleton<TW_RoomMod>.Inst.JudgeFullHoster())
                    {
                        UIHallUtils.ShowToast("当前麦位已满");
                        return;
                    }

                    Singleton<TW_RoomMod>.Inst.AgreeWheat(Store.userData.uid, 3);
                }, "同意", null, "拒绝");
                break;
            case Selrevio.Enum.MsgTypeSetChannel.NATIONAL_GAME_STATE:
                var gameNationalStageData = JsonConvert.DeserializeObject<Msg33_93_NationalGame>(response.data.ToString());
                // This case and the other three national-game cases, like the pet-gift and
                // truth-stage cases, skip dispatch when the payload parses to null. Most other
                // cases dispatch without that check.
                if (gameNationalStageData == null)
                {
                    break;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameNationalStageUpdate", gameNationalStageData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.NATIONAL_GAME_DATA:
                var gameData = JsonConvert.DeserializeObject<Msg33_98>(response.data.ToString());
                if (gameData == null)
                {
                    break;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameNationalData", gameData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.NATIONAL_GAME_HUNT_INFO:
                var gameHuntInfo = JsonConvert.DeserializeObject<Msg33_102>(response.data.ToString());
                if (gameHuntInfo == null)
                {
                    break;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameNationalHuntInfo", gameHuntInfo);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.NATIONAL_GAME_HUNT_DATA:
                var huntData = JsonConvert.DeserializeObject<Msg33_103>(response.data.ToString());
                if (huntData == null)
                {
                    break;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameNationalHuntData", huntData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.AUC_GIFT:
                var aucData = JsonConvert.DeserializeObject<AucGiftData>(response.data.ToString());
                // The update is stored before the event fires, so listeners reading m_aucGifData
                // already see it.
                m_aucGifData = aucData;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_AUC_REFRENSH_GIFT", aucData);
                break;
            case MsgTypeSetChannel.WELCOME_TEAM_ENTER:
                var Msg33_76 = JsonConvert.DeserializeObject<Msg33_76>(response.data.ToString());
                // Fetches room info for the Cid named in the message and keeps the current
                // enterRoomType.
                this.GetRoomInfo(Msg33_76.Cid, true, null, false, 0, enterRoomType, false);
                break;
            case MsgTypeSetChannel.LeaveTeamRoom:
                // Listeners get response.cid, not the payload.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("LeaveTeamRoom", response.cid);
                break;
            case MsgTypeSetChannel.CHORUS_ROOM:
                ProcessChorusRoomSocket(response.data.ToString());
                break;
            case MsgTypeSetChannel.SONG_ROOM:
                var Msg117 = JsonConvert.DeserializeObject<Msg117>(response.data.ToString());
                ProcessSongRoomSocket(Msg117);
                break;
            case MsgTypeSetChannel.SONG_ROOM_ERROR:
                var Msg118 = JsonConvert.DeserializeObject<SongRoomTips>(response.data.ToString());
                UIHallUtils.ShowToast(Msg118.content);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.SONG_INFO_IN_SONG_ROOM:
                var Msg80 = JsonConvert.DeserializeObject<Msg80>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_SR_SongState", Msg80);
                break;
            case MsgTypeSetChannel.RoomPetStarUpgrade:
                var starData = JsonConvert.DeserializeObject<RoomStarData>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_PetShowRoomStar", starData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.PetGetExchangeGift:
                var petGiftData = JsonConvert.DeserializeObject<PetExchangeGiftResponse>(response.data.ToString());
                if(petGiftData == null)
                    break;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_HAT_PET_EXCHANGE_GIFT", petGiftData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.GiveDress:
                var ChannelGiveDress = JsonConvert.DeserializeObject<MsgGiveDress>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GiveGiftDressMsgData", ChannelGiveDress);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.RefreshRoomPet:
                var roomPetData = JsonConvert.DeserializeObject<RoomPet>(response.data.ToString());
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshChatRoomPetInfo", roomPetData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.RoomPetUpgrade:
                Singleton<TW_PetMod>.Inst.GetPetInfo(false);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.RoomPetNotifyCrowdPay:
                // Only the money field is read, and it is cast to int for the event.
                var exp = JObject.Parse(response.data.ToString())["money"];
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshCrowdPay", (int)exp);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.GameTruthStage:
                var puStageData = JsonConvert.DeserializeObject<Msg33_82>(response.data.ToString());
                if(puStageData == null)
                    break;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_OnRoomGameStageUpdate", puStageData);
                break;
            case Selrevio.Enum.MsgTypeSetChannel.H5_Result:
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("H5_RESULT", SimpleJSON.JSONNode.Parse(response.data.ToString()));
                break;
            case MsgTypeSetChannel.PKEnter:
            {
                var joinRoomInfo = JsonConvert.DeserializeObject<PKRoomData>(response.data.ToString());
                // Joins the channel named in the PK payload, keeping the current enterRoomType.
                getChanelInfo(joinRoomInfo.channel,enterRoomType);
            }
                break;
            case MsgTypeSetChannel.CreateMiniGame:
            {
                var jsonData = SimpleJSON.JSONNode.Parse(response.data.ToString());
                string gameUrl = (string)jsonData["miniGameWinUrl"];
                // RoomInfo must be non-null here. The URL is written into it before dispatch, so
                // CreateMiniGame listeners can read it from RoomInfo.
                RoomInfo.miniGameWinUrl = gameUrl;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("CreateMiniGame",jsonData);
            }
                break;
            case MsgTypeSetChannel.OverMiniGame:
            {
                var gameOverData = response.data.ToString();
                var jsonData = SimpleJSON.JSONNode.Parse(gameOverData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OverMiniGame",jsonData);
            }
                break;
            case MsgTypeSetChannel.QuitMiniGame:
            {
                var gameQuitData = response.data.ToString();
                var jsonData = SimpleJSON.JSONNode.Parse(gameQuitData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("QuitMiniGame",jsonData);
            }
                break;
            case MsgTypeSetChannel.MiniGameStatus:
            {
                var statusData = response.data.ToString();
                var jsonData = SimpleJSON.JSONNode.Parse(statusData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("MiniGameStatusChanged",jsonData);
            }
                break;
            case MsgTypeSetChannel.PKScore:
                {
                    var statusData = response.data.ToString();
                    var jsonData = SimpleJSON.JSONNode.Parse(statusData);
                    // The PK events use PKRoomChatType names as event names, so listeners must
                    // subscribe with the same enum ToString value.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(PKRoomChatType.PK_UpdateScore.ToString(),jsonData);
                }
                break;
            case MsgTypeSetChannel.PKCD:
                {
                    var statusData = response.data.ToString();
                    var jsonData = SimpleJSON.JSONNode.Parse(statusData);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent(PKRoomChatType.PK_CD.ToString(),jsonData);
                }
                break;
            case MsgTypeSetChannel.PKPlayerRank:
            {
                var statusData = response.data.ToString();
                var jsonData = SimpleJSON.JSONNode.Parse(statusData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(PKRoomChatType.PK_PlayerRank.ToString(),jsonData);
            }
                break;
            case MsgTypeSetChannel.PKResult:
            {
                var statusData = response.data.ToString();
                var jsonData = SimpleJSON.JSONNode.Parse(statusData);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(PKRoomChatType.PK_Result.ToString(),jsonData);
            }
                break;
            // The push kinds from here to the end of the switch are matched but not handled, so
            // they are dropped, just like any sub-type with no case.
            case MsgTypeSetChannel.RoomLikeMax:
                break;
            case MsgTypeSetChannel.RoomMicLikeMax:
                break;
            case MsgTypeSetChannel.RoomLikeReset:
                break;
            case MsgTypeSetChannel.RoomMicLikeReset:
                break;
            case MsgTypeSetChannel.RoomInfoNeedUpdateNoticeMicStatus:
                break;
            case MsgTypeSetChannel.RoomUpdateInfoNoticeMicStatus:
                break;
            case MsgTypeSetChannel.HAS_TASK:
                break;
            case MsgTypeSetChannel.MatchMockUp:
                break;
            case MsgTypeSetChannel.RoomDrinkingGame:
                break;
            case MsgTypeSetChannel.ChargersWalk:
                break;
            case MsgTypeSetChannel.RoomFireworksShow:
                break;
            case MsgTypeSetChannel.RoomFireworks:
                break;
            case MsgTypeSetChannel.RoomPetCommonGifts:
                break;
            case MsgTypeSetChannel.GiveFriendsOrderSong:
                break;
            case MsgTypeSetChannel.RoomOrderSongTag:
                break;
        }

    }

    /// <summary>
    /// A reply with a nonzero error shows the server's message as a toast. A zero error is silent.
    /// </summary>
    private void OnSendMsgRecv(NetResponse obj)
    {
        var json = JsonConvert.DeserializeObject<MsgSendRecv>(obj.data.ToString());
        if (json.error != 0)
        {
            UIHallUtils.ShowToast(json.message);
        }
    }

    private void OnWheatListRecv(NetResponse response)
    {
        // Both seat maps are cleared first, so they hold only the latest list from the server.
        m_WheatList.Clear();
        m_SeatDic.Clear();
        List<WheatResponse> list = JsonConvert.DeserializeObject<List<WheatResponse>>(response.data.ToString());
        // Reset to -1 and set again only when this client's uid is in the list, so -1 means not
        // seated.
        Singleton<TW_PlayerMod>.Inst.m_TeamPos = -1;
        for (int i = 0; i < list.Count; i++)
        {
            // Add throws on a repeated position, so a list carrying the same position twice stops
            // the rebuild part-way, leaving the maps half-filled and no refresh event sent.
            m_WheatList.Add(list[i].position, list[i]);
            m_SeatDic.Add(list[i].position, list[i].uid);
            if (list[i].uid != Store.userData.uid)
            {
                // Every other seated user is muted or unmuted to match the current RemoteMute
                // setting, so a newly seated user follows the listener's mute choice.
                AgoraManager.inst.MuteRemoteAudioByUid(list[i].uid, AgoraManager.inst.RemoteMute);
            }
            else if (list[i].uid == Store.userData.uid)
            {
                // The value stored is the list index plus one, not the seat's position field.
                // Example: if this client's entry is third in the list, m_TeamPos becomes 3 even
                // if that entry's position is 5.
                Singleton<TW_PlayerMod>.Inst.m_TeamPos = i + 1;
            }
        }

        //对麦位进行排序
        m_WheatList = m_WheatList.OrderBy(kvp => kvp.Key)
                                 .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        // Dispatched after the dictionary is rebuilt in key order, so listeners enumerate
        // m_WheatList by position.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefrenshPlayerInfo", null);
    }

    public void OnReceivePerssion(NetResponse obj)
    {
        // Nothing is shown while a game is running.
        if (Singleton<TW_GameMod>.Inst.isIngame) return;

        // obj.data is cast directly rather than parsed from JSON, so the caller must put a
        // PermissionTipData object in it.
        PermissionTipData data = (PermissionTipData) obj.data;

        string descTxt = "";

        // Tags 2 to 5 each pick two localized lines joined by a newline, and tag 2 also switches
        // its first line on useType. Tag 1 and unlisted tags leave the text empty, but the box
        // still opens.
        switch (data.tag)
        {
            case 2:
                if (data.useType == 0)
                {
                    descTxt = string.Format("{0}\n{1}", ConfLocalize.Get(10020097).str, ConfLocalize.Get(10020047).str);
                }
                else
                {
                    descTxt = string.Format("{0}\n{1}", ConfLocalize.Get(10020046).str, ConfLocalize.Get(10020047).str);
                }

                break;
            case 3:
                descTxt = string.Format("{0}\n{1}", ConfLocalize.Get(10020050).str, ConfLocalize.Get(10020051).str);
                break;
            case 4:
                descTxt = string.Format("{0}\n{1}", ConfLocalize.Get(10020048).str, ConfLocalize.Get(10020049).str);
                break;
            case 5:
                descTxt = string.Format("{0}\n{1}", ConfLocalize.Get(10020052).str, ConfLocalize.Get(10020053).str);
                break;
            case 1:
                break;
        }

        DlgMessageBox._ins.CtrlAnchor();
        // The second button runs data.callback with the tag, and the first button has no action of
        // its own.
        DlgMessageBox._ins.OpenBox(ConfLocalize.Get(10020022).str, descTxt, null, new ButtonInfo(ConfLocalize.Get(10020018).str, true, null), new ButtonInfo(ConfLocalize.Get(10020017).str, true, () => { data.callback(data.tag); }));
    }

    private void OnSingerVolume(NetResponse response)
    {
        // Samples echoed back from this client's own uid are ignored by comparing the uid as a
        // string.
        if (response.uid.Equals(Store.userData.uid.ToString()))
        {
            return;
        }

        VolumeData volumeData = JsonConvert.DeserializeObject<VolumeData>(response.data.ToString());

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_UpdateSingerVolume", volumeData);
    }

    public void TryBroadcastSingerVolumeData()
    {
        // Sends nothing unless CheckMusicPlayable is true.
        if (CheckMusicPlayable())
        {
            var volumeData = Singleton<TW_PlayerMod>.Inst.volumeData;
            // The volume object is serialized to a string and then placed as a string inside a
            // second serialized object, which is sent as the msg field. Receivers must therefore
            // parse data again after parsing msg.
            string volumeJson = JsonConvert.SerializeObject(new
            {
                uid = Store.userData.uid,
                cid = Cid,
                vad = volumeData.vad,
                vol = volumeData.vol,
                pitch = volumeData.pitch,
                wpm = volumeData.wpm,
                bpm = volumeData.bpm
            });
            NetManager.Inst.Emit("message", new
            {
                msg = JsonConvert.SerializeObject(new
                {
                    type = 100,
                    uid = Store.userData.uid.ToString(),
                    touid = "",
                    data = volumeJson
                })
            });
        }
    }

    public void TryAddSingerVolumeRecord()
    {
        // Samples are gathered only while the room's VolumeLog is 1.
        if (RoomInfo.VolumeLog == 1)
        {
            lock (volumeReportLocker)
            {
                userVolumeDatas.Add(new ReportVolumeData()
                {
                    vol = Singleton<TW_PlayerMod>.Inst.volumeData.vol, vad = Singleton<TW_PlayerMod>.Inst.volumeData.vad
                });
            }

            // Every added sample also runs the time check, so reports go out even when no report
            // loop is running.
            CheckVolumeReport();
        }
        else
        {
            // When logging is off, any samples already gathered are dropped rather than sent.
            if (userVolumeDatas.Count > 0)
            {
                lock (volumeReportLocker)
                {
                    userVolumeDatas.Clear();
                }
            }
        }
    }

    /// <summary>
    /// The loop checks every 20 ms while InRoom is true. InRoom must be set before this is called,
    /// or the loop is skipped and only the final check runs.
    /// </summary>
    public async void StartVolumeReport()
    {
        if (RoomInfo.VolumeLog != 1)
        {
            return;
        }

        reportTime = RoomInfo.VolumeTime;

        while (InRoom)
        {
            await Task.Delay(20);
            CheckVolumeReport();
        }

        // One last check after leaving the room sends the remaining samples, but only if
        // reportTime has already passed since the last send.
        CheckVolumeReport();
    }

    /// <summary>
    /// Takes the same steps as StartVolumeReport but ticks once a second on volumeReportWait, and
    /// must be run as a Unity coroutine.
    /// </summary>
    private IEnumerator StartVolumeReport2()
    {
        if (RoomInfo.VolumeLog != 1)
        {
            yield break;
        }

        reportTime = RoomInfo.VolumeTime;

        while (InRoom)
        {
            yield return volumeReportWait;
            CheckVolumeReport();
        }

        CheckVolumeReport();
    }

    public void CheckVolumeReport()
    {
        // Example: with reportTime 5 and the last send at 12:00:00, a check at 12:00:04 does
        // nothing, while one at 12:00:06 resets the time and sends.
        if (reportDateTime.AddSeconds(reportTime) < DateTime.Now)
        {
            // The timer is reset even when no samples were gathered, so an empty period still
            // restarts the wait.
            reportDateTime = DateTime.Now;

            if (userVolumeDatas.Count > 0)
            {
                string jsonStr = string.Empty;

                lock (volumeReportLocker)
                {
                    // Serializing and clearing happen under one lock, so a sample added at that
                    // moment lands either in this batch or the next one, never in both and never
                    // in neither.
                    jsonStr = JsonConvert.SerializeObject(userVolumeDatas);
                    userVolumeDatas.Clear();
                }

                if (!string.IsNullOrEmpty(jsonStr))
                {
                    // Sends the room id, the uid and the JSON list of samples as query values
                    // through HttpRequestUtil.AsyncGet.
                    HttpRequestUtil.AsyncGet($"https://vol-report.example/vol-report.gif?cid={Cid}&uid={Store.userData.uid}&volume={jsonStr}");
                }
            }
        }
    }
}
