/*
 * Keeps the client-side state of one game room and connects the room's socket messages, its HTTP
 * endpoints and the UI event bus. Init registers a handler for each server message type. When the
 * socket opens, ConnectRoom sends the connect request built from the shared
 * AppConst._gameParamInfo JSON. The server's connect reply brings a snapshot, and SetMSnapshotData
 * rebuilds from it the seat list, the uid map and the local seat. The later sit, stand, ready,
 * online and owner messages then patch those same objects in place. The remaining methods send
 * HTTP requests for gifts, room settings, invites and player profiles, and hand each reply to
 * listeners through LE_Event_Mgr or straight to a dialog. Dispose removes the handlers first and
 * then clears the cached data.
 */
using Selrevio.Proto;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Newtonsoft.Json;
using IxsaRa;
using LitJson;
using UnityEngine.Networking;
using Google.Protobuf;
using WolfKill.Config;

namespace WolfKill
{
    /// <summary>
    /// One module instance holds the room state between socket messages and HTTP replies; other
    /// code reaches it through RoomMod.Inst, as GetRoomType does here. Most seat handlers and
    /// request builders expect a snapshot to have arrived already, because they read mSnapshotData,
    /// its RoomInfo or mSeatInfoList without null checks.
    /// </summary>
    public class RoomMod : ModuleBase<RoomMod>
    {
        public WKLoginRoomInfoData RoomInfo = new WKLoginRoomInfoData();

        /// <summary>
        /// Profile cache keyed by uid. SetPlayerInfoDic fills it from GetPlayerInfo and
        /// RefreshPlayerViewInfo, OpenPlayerInfo reads it to skip a request, and ClearData empties
        /// it without replacing the dictionary.
        /// </summary>
        public Dictionary<int, PlayerDataResponse> playerInfoDic = new Dictionary<int, PlayerDataResponse>();
        /// <summary>
        /// Within this class the dictionary is only cleared: by ClearData, and by the
        /// entry-cooldown timer that OnSccdtime starts, one second before the cooldown ends.
        /// </summary>
        public Dictionary<int, System.Tuple<int, int>> settleInfoDic = new Dictionary<int, System.Tuple<int, int>>();

        /// <summary>
        /// Last owner uid seen by OnRoomOwnerChange. Init resets it to -1, so the first owner
        /// change after each Init is recorded without a toast.
        /// </summary>
        private int mCurrOwnerUserId = -1;
        /// <summary>
        /// Read by RequestMagicList and RequestBagList. The other gift and prop requests take cid
        /// from mSnapshotData.RoomInfo instead, so these two values can differ.
        /// </summary>
        public int Cid;
        /// <summary>
        /// Holds whatever OnWxCodeInfo last received. If that message arrives with another type,
        /// the as cast stores null here. ClearData resets it.
        /// </summary>
        public SCWWChatroomWxCodeInfo WxCodeInfo;
        public AucGiftData m_aucGifData;
        /// <summary>
        /// Latest room snapshot. OnRecvConnect and OnRecvNewGame replace it, and
        /// OnScwwroomInfoChange swaps its RoomInfo. Many getters and request builders below
        /// dereference it, and often its RoomInfo, without checking for null.
        /// </summary>
        public PBSnapshot mSnapshotData;
        /// <summary>
        /// Crowd data cached by OnJoinCrowd. While it is set, OnJoinCrowd answers from it with no
        /// request; ClearData sets it back to null so the next call fetches again.
        /// </summary>
        public WKCrowd crowdData;
        public PBSnapshot SnapshotData { get {  return mSnapshotData; } }

        /// <summary>
        /// After DealPlayersInfo or OnPlayerSitDown finds the local uid, this is the same object as
        /// that seat's list entry. Otherwise DealMySeatInfo makes it a standalone audience entry
        /// that is in no list.
        /// </summary>
        private SeatInfo mSeatInfo; // 自己房间信息
        public SeatInfo MySelfSeatInfo { get { return mSeatInfo; } set { mSeatInfo = value; } }
        /// <summary>
        /// Null after ClearData, and during SetMSnapshotData until DealPlayersInfo publishes a new
        /// list. The ready, stand-up, sit-down, online and game-over handlers index it with no null
        /// check.
        /// </summary>
        public List<SeatInfo> mSeatInfoList; // 房间成员信息
        /// <summary>
        /// Maps each seated uid to its list entry. SetMSnapshotData rebuilds it, OnPlayerSitDown
        /// adds to it, OnPlayerStandUp removes from it, and IsPlayerOnSeat reads it. ClearData sets
        /// it to null.
        /// </summary>
        public Dictionary<int, SeatInfo> UidForPlayer;
        public List<SeatInfo> SeatInfoList { get { return mSeatInfoList; } set { mSeatInfoList = value; } }
        /// <summary>
        /// Reads and writes the shared game parameter JSON, so other modules reading "roomId" see
        /// every change. GameLoginOut writes -999 here.
        /// </summary>
        public int RoomID
        {
            // The explicit LitJson cast only succeeds when roomId holds an int; a string or double
            // value there throws.
            get { return (int)AppConst._gameParamInfo["roomId"]; }
            // Each write stores a new JsonData that wraps the int, replacing the previous value
            // under roomId.
            set { AppConst._gameParamInfo["roomId"] = (JsonData)value; }
        }     

        /// <summary>
        /// Board config id, taken from the room's GameType by SetRoomBaseInfo and
        /// OnScwwroomInfoChange. Every ConfTableBoardBase lookup that takes no explicit id uses it:
        /// seat count, run mode, side of a seat and role description.
        /// </summary>
        public int RoomTableBoardId = 0;

        /// <summary>
        /// Written only through IsCanStart by OnOwnerBtnStateChange. It is true exactly while the
        /// last state message carried state 2.
        /// </summary>
        private bool mIsCanStart;

        public bool IsCanStart 
        { 
            get {  return mIsCanStart; } 
            set {  mIsCanStart = value; } 
        }

        /// <summary>
        /// Null means the list has not been fetched for the current snapshot or fetch.
        /// OnReciveAudienceListByHttp fills it from the HTTP reply.
        /// </summary>
        public List<WatchPlayerData> audienceList = null;
        /// <summary>
        /// Last known audience size, first taken from the snapshot. OnRecvAdudienceCount compares
        /// incoming counts against it to decide whether to fetch the list again.
        /// </summary>
        public int audienceCount;
        /// <summary>
        /// Set by UploadAvatarUrl from the roomCover the server returns after a successful cover
        /// upload.
        /// </summary>
        public string DeluxeImgCover = null;
        public string ImgCover = null;
        /// <summary>
        /// Cast from the snapshot's int field. IsDeluxeRoom and IsOfflineRoom test this value.
        /// </summary>
        public RoomCreateType RoomCreateType;
        // 是否在游戏里
        public bool isInGame = false;

        /// <summary>
        /// UploadAvatarUrl sets this to true while holding LockObject. Nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool IsDeluxeRoomRoleHeadUpdate { get; set; }
        /// <summary>
        /// This flag and the next are copied from each OnScpermanentRedTip message before
        /// RefreshMemberRedDot is raised.
        /// </summary>
        public bool IsHasMemberRedDot;
        public bool HavaRenewRedDot;
        /// <summary>
        /// Set by GetBaseInfo and GetBaseInfo_upStarRedDotType. It is true when either the
        /// star-rise dot type or the power-rank dot type is above 0.
        /// </summary>
        public bool IsHasStarRiseRedDot;
        /// <summary>
        /// Last score message stored by OnScpermanentRoomScore. The same object is also sent with
        /// the RefreshRoomActivity event.
        /// </summary>
        public SCPermanentRoomScore SCPermanentRoomScore;
        /// <summary>
        /// Cooldown length in seconds from the last SCCDTime message. GetEnterCdTime subtracts the
        /// time passed since ReceiveCdMsgTime from it.
        /// </summary>
        private float EnterCdTime;
        /// <summary>
        /// Time.realtimeSinceStartup at the moment the last cooldown message arrived.
        /// </summary>
        private float ReceiveCdMsgTime;

        /// <summary>
        /// ClearData resets this to false. No method in this class sets it to true.
        /// </summary>
        public bool isInRoomOpenMicrophone = false;

        /// <summary>
        /// Last coin requirement seen in a snapshot. SetRoomCoinInfo compares against it so that
        /// RoomNeedCoinChange fires only on a change.
        /// </summary>
        public int _needCoins = 0;
        /// <summary>
        /// This flag and paiMingUrl are both set from OnScwwshowActivityBtn messages.
        /// </summary>
        public bool isShowPaiMing = false;
        /// <summary>
        /// This flag and the red-dot flag below are set from OnScShowAchievementBtn messages before
        /// Achievement_RefreshTopBtn is raised.
        /// </summary>
        public bool showAchievementBtn = false;
        public bool showAchievementRed = false;
        /// <summary>
        /// Replaced, not merged, on each OnScwwputOnDress message, so it holds only the seats named
        /// in the latest one.
        /// </summary>
        public List<SeatInfo> PutDressUp;
        /// <summary>
        /// Guards IsDeluxeRoomRoleHeadUpdate. The write in UploadAvatarUrl takes this lock.
        /// </summary>
        public object LockObject = new object();
        /// <summary>
        /// Raw response strings keyed by uid for SetPlayerInfoCache. Nothing is parsed or checked
        /// before storing, and ClearData empties the cache.
        /// </summary>
        private Dictionary<int, string> cachePlayerInfo = new Dictionary<int, string>();
        /// <summary>
        /// Maps a room id to a fallback scene id. SetSceneInfo fills it when a snapshot names a
        /// background with no config row, and reuses it on later snapshots for that room.
        /// </summary>
        private Dictionary<int, int> cacheRandomScene = new Dictionary<int, int>();

        /// <summary>
        /// One-shot 0.5 s timer that applies the latest owner change. A new owner message or
        /// RemoveTimer cancels the pending one.
        /// </summary>
        GmTimer delayTimer;
        /// <summary>
        /// Cooldown timer from OnSccdtime. A new cooldown message replaces it, and the timer also
        /// removes itself when it fires.
        /// </summary>
        GmTimer countdownTimer;

        public string paiMingUrl = "";
        /// <summary>
        /// 	此房间客户端接入方式为0表示全接入，1表示云间房，2表示野狼
        /// </summary>
        public int inRoomAvatarType = 0;
        /// <summary>
        /// Updated from SelectRoomExtend replies, and by SetOnlineStatus after the server accepts
        /// the new status.
        /// </summary>
        public int curOnlineStatus = 0;

        /// <summary>
        /// Reward message stored by OnScwwbossCreateDeskReward. CheckShowOfferRewardReceive shows
        /// it when the next flag is set.
        /// </summary>
        public SCWWBossCreateDeskReward ScwwBossCreateDeskReward;
        /// <summary>
        /// Set by OnScwwbossCreateDeskReward and cleared by CheckShowOfferRewardReceive, so each
        /// stored reward opens the dialog at most once.
        /// </summary>
        public bool isShowOfferRewardReceive = false;

        /// <summary>
        /// Component found or created in Init. GetUrl does nothing while it is null, so its
        /// callbacks never run before Init.
        /// </summary>
        TW_WebRequest m_WebReq = null;

        /// <summary>
        /// Scene config picked by SetSceneInfo. GetCurSceneTheme reads it, and ClearData sets it to
        /// null.
        /// </summary>
        ConfTableScene sceneInfo = null;
        /// <summary>
        /// Length in seconds of the send lock when no reply releases it sooner.
        /// </summary>
        const float kDelayGiftTime = 5f;
        /// <summary>
        /// While this is non-null, a gift, emoji or magic send is in flight or the lock is still
        /// running, and GetCanSendGift refuses new sends.
        /// </summary>
        GmTimer giftTimer;
        /// <summary>
        /// Gift messages held for the lunate avatar type until DispatchAvatarGift runs. ClearData
        /// empties it without dispatching.
        /// </summary>
        public Queue<SCShowGoodEffect> mShowGoodEffectQueue = new Queue<SCShowGoodEffect>();

        public string player_cur_game_id = "player_cur_game_id";

        /// <summary>
        /// PlayerPrefs key for seat identity tags. The next field is the key for seat status tags;
        /// ClearPlayerMarkTag deletes both.
        /// </summary>
        private string playerInfo_markTags = "playerInfo_markTags";
        private string playerInfo_markStatusTags = "playerInfo_markStatusTags";

        /// <summary>
        /// Last quick-match progress message. GetRoomPipeiInfo returns it.
        /// </summary>
        private SCWWRoomQuickMatch quickMatch = null;
        /// <summary>
        /// Last boss info built by OnSCWWBossInfoId, kept for readers after the event has fired.
        /// </summary>
        public BossInfoWK lastBossInfoWK = null;

        /// <summary>
        /// Last AI button message. HandleSCSnapshotDataWhenDlgOpen replays it to views opened after
        /// it arrived.
        /// </summary>
        public SCRoomAiButtonShow _SCRoomAiButtonShow;
        /// <summary>
        /// ReStartGameDaDian reads this flag and clears it, so each rematch is recorded at most
        /// once.
        /// </summary>
        public bool IsReMatchGame = false;
        /// <summary>
        /// This field and the next are set in Doclick's reply and read later by ComfirmEnterRoom
        /// when the user confirms the dialog.
        /// </summary>
        int selectRoomId = 0;
        int selectRoomNum = 0;

        /// <summary>
        /// Last match rule message stored by OnSCMatchRuleInfo. ClearData sets it back to null.
        /// </summary>
        public SCWWMatchRuleInfo saiRuleInfo;

        /// <summary>
        /// The web request component lives on one persistent object shared across scene loads. An
        /// existing one is reused, not duplicated.
        /// </summary>
        override public void Init()
        {
            // This event is raised before any other setup, so its listeners run even when the
            // luxury early return below skips the listener setup.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnShowScreenClickEffect");
            var go = GameObject.Find("WebUpdateWolf");
            if (go == null)
            {
                go = new GameObject();
                go.name = "WebUpdateWolf";
                go.transform.parent = null;
                // DontDestroyOnLoad keeps the object across scene loads, which is why a later Init
                // finds it by name instead of creating a second one.
                UnityEngine.Object.DontDestroyOnLoad(go);
                m_WebReq = go.AddComponent<TW_WebRequest>();
            }
            else
            {
                // If the found object has no TW_WebRequest component, m_WebReq stays empty and
                // GetUrl skips every request.
                m_WebReq = go.GetComponent<TW_WebRequest>();
            }

            // Both flags must be set for this address to be chosen.
            if (AppConst.IS_DEV && AppConst.IS_PRE)
            {
                AppConst.wolfservertmpUrl = "https://ws-test.game.example/";
            }

            // An examine value of 1 is applied after the dev/pre check, so it takes precedence.
            if ((int)AppConst._gameParamInfo["examine"] == 1)
            {
                AppConst.wolfservertmpUrl = "https://ws-check.game.example/";
            }

            // base.Init runs in every version; only the message and event listeners below are
            // skipped in the luxury version.
            base.Init();

            // In the luxury version no listeners are registered; Dispose returns early to match.
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }

            InitMsg();
            // Every socket open from now on, reconnects included, reaches OnWebSocketOpen and
            // sends a new connect request.
            Events.Net.OnWebSocketOpen += OnWebSocketOpen;
            AMessageEvent.AddMessageListenerStr(BridgeProt.ProcessID_GameExit, OnGameExit);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OnGameOver", OnGameOver);
            LE_Single<LE_Event_Mgr>.Get().AddEvent("OnAvatarSnErr", OnAvatarSnErr);
            //接受热更消息
            LE_Single<LE_Event_Mgr>.Get().AddEvent("BackResUpdate", OnBackUpdate);
            // Starts empty so handlers that run before the first snapshot see no seats.
            mSeatInfoList = new List<SeatInfo>();
            mCurrOwnerUserId = -1;
            var str = "False";
            // The stored value must be "True" or "False", or bool.Parse throws. The default
            // differs by umengcode.
            if (AppConst.umengcode == "5200")
            {
                str = PlayerPrefs.GetString("WolfKillIsSimpleMod", "True");
            }
            else
            {
                str = PlayerPrefs.GetString("WolfKillIsSimpleMod", "False");
            }
            // AppConst.isLowMemMode is static, so this module's Init decides the setting for every
            // other reader as well.
            AppConst.isLowMemMode = bool.Parse(str);
        }

        public void QuitGame()
        {
            // The kick, destroy, server broadcast and table-exit handlers use the same StopGame
            // call.
            WolfKillGame.Instance.StopGame();
        }

        /// <summary>
        /// Requests go through the component set up in Init, with a fixed 5 as the third argument.
        /// Without that component the request is dropped and act is never called.
        /// </summary>
        public void GetUrl(string url, string paramData, Action<string> act)
        {
            if (m_WebReq != null)
            {
                m_WebReq.WebGet(url, act, 5);
            }
        }
        /// <summary>
        /// Keep this list in step with DelMsg.
        /// </summary>
        private void InitMsg()
        {
            // MsgHandler delivers each decoded message as an object. Each handler casts it with as
            // and mostly returns on null.
            MsgHandler.RegisterListener(MsgId.ScroomOwnerChange, OnRoomOwnerChange);
            MsgHandler.RegisterListener(MsgId.ScsitDown, OnPlayerSitDown);
            MsgHandler.RegisterListener(MsgId.ScstandUp, OnPlayerStandUp);
            MsgHandler.RegisterListener(MsgId.ScstateChange, OnOwnerBtnStateChange);
            MsgHandler.RegisterListener(MsgId.Scready, OnPlayerReady);
            MsgHandler.RegisterListener(MsgId.ScunReady, OnPlayerCancelReady);
            MsgHandler.RegisterListener(MsgId.SconConnect, OnRecvConnect);
            MsgHandler.RegisterListener(MsgId.ScwwchatroomWxCodeInfo, OnWxCodeInfo);
            MsgHandler.RegisterListener(MsgId.ScvoiceStatus, OnRecvVoiceStatus);
            MsgHandler.RegisterListener(MsgId.ScaudienceCount, OnRecvAdudienceCount);
            MsgHandler.RegisterListener(MsgId.ScroomAiButtonShow, OnRecvAiBtnState);
            MsgHandler.RegisterListener(MsgId.SconNewGame, OnRecvNewGame);
            MsgHandler.RegisterListener(MsgId.ScserverBroad, OnSCServerBroad); // 踢你登陆契约 
            MsgHandler.RegisterListener(MsgId.ScerrorCode, OnErrCode);
            MsgHandler.RegisterListener(MsgId.ScshowEmojiEffect, OnRecvEmojiInfo);
            MsgHandler.RegisterListener(MsgId.ScshowGoodEffect, OnRecvGiftInfo);
            MsgHandler.RegisterListener(MsgId.Sctoast, OnSctoast);
            MsgHandler.RegisterListener(MsgId.SckickNotify, OnSckickNotify);
            MsgHandler.RegisterListener(MsgId.SctwenterRoomRet, OnSctwenterRoomRet);
            MsgHandler.RegisterListener(MsgId.ScwwroomInvitation, OnScwwroomInvitation);
            MsgHandler.RegisterListener(MsgId.ScpermanentRedTip, OnScpermanentRedTip);
            MsgHandler.RegisterListener(MsgId.ScpermanentRoomScore, OnScpermanentRoomScore);
            MsgHandler.RegisterListener(MsgId.Sccdtime, OnSccdtime);
            MsgHandler.RegisterListener(MsgId.ScwwdiamondExCoinId, OnScwwdiamondExCoinId);
            MsgHandler.RegisterListener(MsgId.ScwwcoinChangeId, OnScwwcoinChangeId);
            MsgHandler.RegisterListener(MsgId.ScwwshowActivityBtn, OnScwwshowActivityBtn);
            MsgHandler.RegisterListener(MsgId.ScwwuserCjBtn, OnScShowAchievementBtn);
            MsgHandler.RegisterListener(MsgId.ScwwputOnDressId, OnScwwputOnDress);
            MsgHandler.RegisterListener(MsgId.ScgameDestroy, OnScGameDestroy);

            // Sit-down results, online status, boss desk, snapshot, popup, season and quick-match
            // messages follow.
            MsgHandler.RegisterListener(MsgId.ScwwsitDownRet, OnSCWWSitDownRet);
            MsgHandler.RegisterListener(MsgId.SctwonlineId, OnSctwonlineId);
            MsgHandler.RegisterListener(MsgId.ScwwbossInfoId, OnSCWWBossInfoId);
            MsgHandler.RegisterListener(MsgId.ScrankLevelUp, OnSCRankLevelUp);
            MsgHandler.RegisterListener(MsgId.ScwwroomInfoChange, OnScwwroomInfoChange);
            MsgHandler.RegisterListener(MsgId.ScwwbossCreateDeskReward, OnScwwbossCreateDeskReward);
            MsgHandler.RegisterListener(MsgId.ScwwbossCreateDeskId, OnScwwbossCreateDeskId);
            MsgHandler.RegisterListener(MsgId.ScwwbossCreateDeskIdret, OnScwwbossCreateDeskIdret);
            MsgHandler.RegisterListener(MsgId.ScwwbcdgetInterruptRewardTxt, OnScwwbcdgetInterruptRewardTxt);
            MsgHandler.RegisterListener(MsgId.ScwwbcdinterruptReward, OnScwwbcdinterruptReward);
            MsgHandler.RegisterListener(MsgId.ScsnapshotData, OnSCSnapshotData);
            MsgHandler.RegisterListener(MsgId.ScpopupTips, OnSCPopupTips);
            MsgHandler.RegisterListener(MsgId.ScnewSeasonPopWindow, OnSCPopupSaijiTips);
            MsgHandler.RegisterListener(MsgId.ScwwmatchRuleInfo, OnSCMatchRuleInfo);
            MsgHandler.RegisterListener(MsgId.ScwwroomQuickMatch, OnSCwwroomQuickMatch);
        }
    
         /// <summary>
         /// Listeners are removed before the data is cleared, so no handler runs against the
         /// cleared state.
         /// </summary>
         override public void Dispose()
        {
            if (WolfKillGame.Instance.IsLuxury)//野狼奢华版房间的房间模块不接收wk协议
            {
                return;
            }
            // base.Dispose runs before the listeners are removed; ClearData only runs after
            // DelMsg, so no handler sees the half-cleared state.
            base.Dispose();
            DelMsg();
            ClearData();
            RemoveTimer();
            StopHeartBeat();
            // Removing this handler stops later socket opens from calling ConnectRoom on the
            // disposed module.
            Events.Net.OnWebSocketOpen -= OnWebSocketOpen;
            AMessageEvent.DelMessageListenerStr(BridgeProt.ProcessID_GameExit, OnGameExit);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OnGameOver", OnGameOver);
            LE_Single<LE_Event_Mgr>.Get().DelEvent("OnAvatarSnErr", OnAvatarSnErr);
            //接受热更消息
            LE_Single<LE_Event_Mgr>.Get().DelEvent("BackResUpdate", OnBackUpdate);
        }
        private void DelMsg()
        {
            // Each removal passes the same handler that InitMsg registered for that message id.
            MsgHandler.UnRegisterListener(MsgId.ScroomOwnerChange, OnRoomOwnerChange);
            MsgHandler.UnRegisterListener(MsgId.ScsitDown, OnPlayerSitDown);
            MsgHandler.UnRegisterListener(MsgId.ScstandUp, OnPlayerStandUp);
            MsgHandler.UnRegisterListener(MsgId.ScstateChange, OnOwnerBtnStateChange);
            MsgHandler.UnRegisterListener(MsgId.Scready, OnPlayerReady);
            MsgHandler.UnRegisterListener(MsgId.ScunReady, OnPlayerCancelReady);
            MsgHandler.UnRegisterListener(MsgId.SconConnect, OnRecvConnect);
            MsgHandler.UnRegisterListener(MsgId.ScvoiceStatus, OnRecvVoiceStatus);
            MsgHandler.UnRegisterListener(MsgId.ScaudienceCount, OnRecvAdudienceCount);
            MsgHandler.UnRegisterListener(MsgId.SconNewGame, OnRecvNewGame);
            MsgHandler.UnRegisterListener(MsgId.ScserverBroad, OnSCServerBroad); // 踢你登陆契约 
            MsgHandler.UnRegisterListener(MsgId.ScerrorCode, OnErrCode);
            MsgHandler.UnRegisterListener(MsgId.ScshowEmojiEffect, OnRecvEmojiInfo);
            MsgHandler.UnRegisterListener(MsgId.ScshowGoodEffect, OnRecvGiftInfo);
            MsgHandler.UnRegisterListener(MsgId.Sctoast, OnSctoast);
            MsgHandler.UnRegisterListener(MsgId.SckickNotify, OnSckickNotify);
            MsgHandler.UnRegisterListener(MsgId.SctwenterRoomRet, OnSctwenterRoomRet);
            MsgHandler.UnRegisterListener(MsgId.ScwwroomInvitation, OnScwwroomInvitation);
            MsgHandler.UnRegisterListener(MsgId.ScpermanentRedTip, OnScpermanentRedTip);
            MsgHandler.UnRegisterListener(MsgId.ScpermanentRoomScore, OnScpermanentRoomScore);
            MsgHandler.UnRegisterListener(MsgId.Sccdtime, OnSccdtime);
            MsgHandler.UnRegisterListener(MsgId.ScwwdiamondExCoinId, OnScwwdiamondExCoinId);
            MsgHandler.UnRegisterListener(MsgId.ScwwcoinChangeId, OnScwwcoinChangeId);
            MsgHandler.UnRegisterListener(MsgId.ScwwshowActivityBtn, OnScwwshowActivityBtn);
            MsgHandler.UnRegisterListener(MsgId.ScwwuserCjBtn, OnScShowAchievementBtn);
            MsgHandler.UnRegisterListener(MsgId.ScwwputOnDressId, OnScwwputOnDress);
            MsgHandler.UnRegisterListener(MsgId.ScgameDestroy, OnScGameDestroy);

            MsgHandler.UnRegisterListener(MsgId.ScwwsitDownRet, OnSCWWSitDownRet);
            MsgHandler.UnRegisterListener(MsgId.ScwwbossInfoId, OnSCWWBossInfoId);
            MsgHandler.UnRegisterListener(MsgId.ScrankLevelUp, OnSCRankLevelUp);
            MsgHandler.UnRegisterListener(MsgId.ScwwroomInfoChange, OnScwwroomInfoChange);
            MsgHandler.UnRegisterListener(MsgId.ScwwbossCreateDeskReward, OnScwwbossCreateDeskReward);
            MsgHandler.UnRegisterListener(MsgId.ScwwbossCreateDeskId, OnScwwbossCreateDeskId);
            MsgHandler.UnRegisterListener(MsgId.ScwwbossCreateDeskIdret, OnScwwbossCreateDeskIdret);
            MsgHandler.UnRegisterListener(MsgId.ScwwbcdgetInterruptRewardTxt, OnScwwbcdgetInterruptRewardTxt);
            MsgHandler.UnRegisterListener(MsgId.ScwwbcdinterruptReward, OnScwwbcdinterruptReward);
            MsgHandler.UnRegisterListener(MsgId.ScsnapshotData, OnSCSnapshotData);
            MsgHandler.UnRegisterListener(MsgId.ScpopupTips, OnSCPopupTips);
            MsgHandler.UnRegisterListener(MsgId.ScnewSeasonPopWindow, OnSCPopupSaijiTips);
            MsgHandler.UnRegisterListener(MsgId.ScwwmatchRuleInfo, OnSCMatchRuleInfo);
            MsgHandler.UnRegisterListener(MsgId.ScwwroomQuickMatch, OnSCwwroomQuickMatch);

            MsgHandler.UnRegisterListener(MsgId.ScroomAiButtonShow, OnRecvAiBtnState);
        }
        private void ClearData()
        {
            WxCodeInfo = null;
            isInGame = false;
            isInRoomOpenMicrophone = false;

            // After this the seat list and uid map are null until the next snapshot rebuilds them.
            if (mSeatInfoList != null)
            {
                mSeatInfoList.Clear();
                mSeatInfoList = null;
            }
         
            if (UidForPlayer != null)
            {
                UidForPlayer.Clear();
                UidForPlayer = null;
            }
            // The player and settle dictionaries are emptied but kept. The seat list and uid map
            // above are dropped to null instead.
            if (playerInfoDic != null)
            {
                playerInfoDic.Clear();
            }
            if (settleInfoDic != null)
            {
                settleInfoDic.Clear();
            }
            // With crowdData null, the next OnJoinCrowd sends a new request.
            crowdData = null;
            // With sceneInfo null, GetCurSceneTheme returns 0 until a snapshot sets a scene.
            sceneInfo = null;
            saiRuleInfo = null;
            // The player-info string cache, the fallback-scene cache and the queued gift effects
            // are all emptied here.
            cachePlayerInfo.Clear();
            cacheRandomScene.Clear();
            mShowGoodEffectQueue.Clear();
        }

        private void RemoveTimer()
        {
            // Dropping this timer means a pending owner change is never applied.
            if (delayTimer != null)
            {
                TimerManager.Instance.RemoveTimer(delayTimer);
                delayTimer = null;
            }

            // Removes the cooldown timer and releases the gift send lock.
            RemoveCountdownTimer();
            RemoveGiftTime();
        }

        private void RemoveCountdownTimer()
        {
            // Shared by RemoveTimer and by OnSccdtime, which must drop a running countdown before
            // starting a new one.
            if (countdownTimer != null)
            {
                TimerManager.Instance.RemoveTimer(countdownTimer);
                countdownTimer = null;
            }
        }

        private void OnWebSocketOpen()
        {
            // Every socket open, reconnects included, resets the reconnect state and sends a fresh
            // connect request.
            Singleton<WebSocketManager>.Inst.ReconnectedStatus = EReconnectedStatus.NONE;
            Singleton<ReConnectMod>.Inst.OnReconnectedSuccess();
            // ConnectRoom reads the shared room parameters as they stand now, so a reconnect sends
            // the room id from the last snapshot.
            ConnectRoom();
        }

        /// <summary>
        /// The explicit LitJson casts throw if any of these keys is missing or has another type.
        /// </summary>
        public void ConnectRoom()
        {
            JsonData go = AppConst._gameParamInfo;
            string gameArea = (string)go["gameArea"];
            int roleNum = (int)go["roleNum"];
            int roomSeatNum = (int)go["roomSeatNum"];
            int cid = (int)go["cid"];
            int roomType = (int)go["roomType"];
            int etype = (int)go["entrance_type"];
            // RoomID comes first. After OnRecvConnect has written the server's room id back, a
            // reconnect asks for that same room.
            SendCSOnConnect(RoomID, gameArea, roleNum, cid, roomType, etype);
            DaDianSystem.DaDian(new { OnWebSocketOpen = $"建立连接成功，开始匹配:RoomId={RoomID},gameArea={gameArea},roomId={roleNum},roomType={roomType}" }, "wolf_game", "wolf_game", "");
        }

        public int GetSeatIdByUid(int uid)
        {
            // A null list, before the first snapshot or after ClearData, falls through to -1.
            if (mSeatInfoList != null)
            {
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    // Empty placeholder seats have an empty nickname, so they never match. Returns
                    // -1 when the uid is not seated.
                    if (mSeatInfoList[i].UserID == uid && mSeatInfoList[i].NickName != string.Empty)
                    {
                        return mSeatInfoList[i].SeatID;
                    }
                }
            }

            return -1;
        }
        /// <summary>
        /// Unlike GetSeatIdByUid, this does not skip seats with an empty nickname.
        /// </summary>
        public SeatInfo GetSeatInfoByUid(long _uid)
        {
            // The long uid is compared with the int UserID after widening. The first matching
            // entry is returned, even an empty placeholder.
            if (mSeatInfoList != null && mSeatInfoList.Count > 0)
            {
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    if (mSeatInfoList[i].UserID == _uid)
                    {
                        return mSeatInfoList[i];
                    }
                }
            }
            return null;
        }
        public SeatInfo GetSeatInfoBySeatId(int seatId)
        {
            // Returns null for an unknown seat id, an empty list, or a null list.
            if (mSeatInfoList != null && mSeatInfoList.Count > 0)
            {
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    if (mSeatInfoList[i].SeatID == seatId)
                    {
                        return mSeatInfoList[i];
                    }
                }
            }
            return null;
        }
        public string GetRoomType(int boardId = -1)
        {
            // A negative boardId means the current board. An unknown board gives an empty string.
            if (boardId < 0)
            {
                boardId = RoomMod.Inst.RoomTableBoardId;
            }
            // Returns the board config's roleComment text.
            var boardBase = ConfTableBoardBase.Get(boardId);
            if (boardBase != null)
            {
                return boardBase.roleComment;
            }
            return string.Empty;
        }
        /// <summary>
        /// Same lookup and fallback as GetRoomType, but returns the board's comment field instead
        /// of roleComment.
        /// </summary>
        public string GetRoomBoardName(int boardId = -1)
        {
            if (boardId < 0)
            {
                boardId = RoomMod.Inst.RoomTableBoardId;
            }
            var board = ConfTableBoardBase.Get(boardId);
            if (board != null)
            {
                return board.comment;
            }
            return string.Empty;
        }
        #region 接收服务器信息
        /// <summary>
        /// The new-game message only replaces the snapshot reference; whatever reads it next sees
        /// the new data.
        /// </summary>
        private void OnRecvNewGame(System.Object obj)
        {
            SCOnNewGame msg = obj as SCOnNewGame;
            if (msg != null)
            {
                // Only the snapshot is stored; seats are rebuilt only when SetMSnapshotData runs.
                mSnapshotData = msg.PbSnapshot;
            }
        }

        /// <summary>
        /// The emoji message is forwarded unchanged to listeners of Event_SendEmoji_WK.
        /// </summary>
        private void OnRecvEmojiInfo(System.Object obj)
        {
            SCShowEmojiEffect msg = obj as SCShowEmojiEffect;
            if (msg != null)
            {
                //发送表情
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Event_SendEmoji_WK", msg);
            }
        }

        private void OnRecvGiftInfo(System.Object obj)
        {
            SCShowGoodEffect msg = obj as SCShowGoodEffect;
            if (msg != null)
            {
                // For the lunate avatar type, gift effects are held until DispatchAvatarGift
                // drains them in arrival order. Other types show them at once.
                if (inRoomAvatarType == (int)AvatarType.lunateType)
                {
                    // Queued messages keep their order until DispatchAvatarGift raises them.
                    mShowGoodEffectQueue.Enqueue(msg);
                    return;
                }

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SHOW_GIFT_BARRAGE_WK", msg);
            }

        }

        /// <summary>
        /// Raises one SHOW_GIFT_BARRAGE_WK event per queued message, oldest first, leaving the
        /// queue empty. With nothing queued it does nothing.
        /// </summary>
        public void DispatchAvatarGift()
        {
            while (mShowGoodEffectQueue.Count > 0)
            {
                var msg = mShowGoodEffectQueue.Dequeue();
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SHOW_GIFT_BARRAGE_WK", msg);
            }
        }

        /// <summary>
        /// A null or mistyped message is ignored.
        /// </summary>
        private void OnSctoast(System.Object obj)
        {
            SCToast msg = obj as SCToast;
            if (msg == null) return;
            // StrSn is shown only when Toast is empty.
            if (string.IsNullOrEmpty(msg.Toast))
                CommonUIUtils.ShowToast(msg.StrSn);
            else
                CommonUIUtils.ShowToast(msg.Toast);
        }

        /// <summary>
        /// The message contents are not read. Any such broadcast logs, reports and ends the game.
        /// </summary>
        private void OnSCServerBroad(object obj)
        {
            Debugger.LogError("!!!!!!OnSCServerBroad!!!!!!!!");
            string str = "<roommod> 被踢 OnSCServerBroad";
            DaDianSystem.DaDian(new { wolf_error = str }, "wolf_error", "wolf_error", "");
            WolfKillGame.Instance.StopGame();
        }
        /// <summary>
        /// The server's message text is shown as sent.
        /// </summary>
        private void OnErrCode(object obj)
        {
            SCErrorCode msg = obj as SCErrorCode;
            if (msg != null)
            {
                CommonUIUtils.ShowToast(msg.Message);
            }
        }


        /// <summary>
        /// The uid and status are forwarded unchanged to speaking-state listeners.
        /// </summary>
        private void OnRecvVoiceStatus(System.Object obj)
        {
            SCVoiceStatus msg = obj as SCVoiceStatus;
            if (msg != null)
            {
                Events.Room.OnPlayerSpeakStateChange.SafeInvoke(msg.Uid, msg.Status);
            }
        }

        /// <summary>
        /// Builds the connect request from the arguments, the shared params JSON and the cookie,
        /// then sends it over the socket.
        /// </summary>
        public void SendCSOnConnect(int rId, string rGa, int rNm, int cId, int roomType, int entype)
        {
            // subchannel must hold a string in the params, or the cast throws. An empty value is
            // replaced below by a fixed placeholder.
            string subchannel = (string)AppConst._gameParamInfo["subchannel"];
            if (string.IsNullOrEmpty(subchannel))
            {
                subchannel = "123456";
            }

            CSOnConnect acDataport = new CSOnConnect();
            acDataport.UserId = Selrevio.Const.Store.userData.uid;
            // The seat number kept current by DealPlayersInfo and OnPlayerSitDown is sent back
            // with every connect.
            acDataport.SeatId = (int)AppConst._gameParamInfo["roomSeatNum"];  //中途退出房间座位号
            // The token is the second '='-separated part of the cookie value, or the whole value
            // if it has no '='. "k=v" gives "v", and "v" gives "v".
            string[] strArray = Selrevio.Const.Store.CookieValue.Split('=');
            string token = "";
            if (strArray.Length > 1)
            {
                token = strArray[1];
            }
            else
            {
                token = strArray[0];
            }
            acDataport.Token = token;
            acDataport.RoomId = rId; //中途退出房间原id 原样带回首次进入的id
            acDataport.ToRoomInfo = new ToRoomInfo();
            acDataport.ToRoomInfo.GameTypeId = 1;   //游戏Id
            acDataport.ToRoomInfo.GameArea = rGa;    //游戏区服
            // The nine-player count maps to the nine-seat table type, twelve maps to the AI type,
            // and any other count maps to the six-seat type. A nonzero roomType argument overrides
            // all three.
            if (rNm == (int)RoomTypeNum.NineType)
            {
                acDataport.ToRoomInfo.RoomType = (int)RoomType.NineRoomType;   //玩家部署桌子类型
            }
            else if (rNm == (int)RoomTypeNum.TwleveType)
            {
                acDataport.ToRoomInfo.RoomType = (int)RoomType.RoomTypeAI;   //玩家部署桌子类型
            }
            else
            {
                acDataport.ToRoomInfo.RoomType = (int)RoomType.SixRoomType;    //玩家部署桌子类型
            }
            if (roomType != 0)
            {
                acDataport.ToRoomInfo.RoomType = roomType;    //玩家部署桌子类型
            }

            // ClientType is the Android phone constant on every device.
            acDataport.ClientType = (int)ClientTypeConst.ClientAndroidPhone;    //客户端机型类型
            acDataport.GameType = 1;   //游戏形式 自定义房间/官方房间
            acDataport.ToRoomInfo.Cid = cId; //中途退出房间原cid id 原样带回首次进入的id
            acDataport.ToRoomInfo.FollowUid = 0; //带谁进来的
            acDataport.Phonemodel = SystemInfo.deviceModel;    //设备型号
            acDataport.Platform = AppConst.platform.ToString(); //stag渠道
            // An empty umengcode is replaced by the same placeholder as subchannel.
            acDataport.Umengcode = string.IsNullOrEmpty(AppConst.umengcode) ? "123456" : AppConst.umengcode;
            acDataport.Subchannel = subchannel;
            acDataport.AppType = 0; //小游戏类型 0：大厅小游戏 1番玩
            // UserInfo always carries the fixed values from GetUserInfo.
            acDataport.UserInfo = GetUserInfo();
            acDataport.ToRoomInfo.EntranceType = entype;

            // The server's SconConnect message is handled by OnRecvConnect, which builds the room
            // from its snapshot.
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsonConnectV2, acDataport.ToByteArray());
            Debugger.Log("链接房间 发送--------------------" + MsgId.CsonConnectV2.ToString());
        }

        /// <summary>
        /// Returns the same fixed field values on every call; it does not read the current user's
        /// data.
        /// </summary>
        public PBUserInfo GetUserInfo()
        {
            return new PBUserInfo
            {
                UserId = 1,   //玩家Id
                Nickname = "123456", //玩家昵称
                HeadImg = "123456",  //玩家头像路径
                Gender = 1,          //性别
                Age = 18,  //年龄
                Grading = "黄金",  //房间内段位等级
                HeadFrame = "1",  //头像框
                Vip = 8,   //VIP等级
                Freshman = true,   //是否是新手
                FirstPay = true,   //是否首冲
                GrainUrl = "11",   //麦穗图标
                Teacher = true,    //是否是老师
            };
        }
        #endregion

        #region 保存服务器信息

        /// <summary>
        /// Order matters here: SetRoomBaseInfo sets RoomTableBoardId, which DealPlayersInfo uses to
        /// size the seat list. SetRoomBaseInfo also clears MySelfSeatInfo, which DealPlayersInfo
        /// refills and DealMySeatInfo backs with an audience entry. SetGameState must run before
        /// SendBackToGame.
        /// </summary>
        public void SetMSnapshotData()
        {
            Debugger.Log("-快照----  " + Selrevio.Const.Store.userData.uid.ToString());
            // UidForPlayer and the seat list are reset before the null check. A null snapshot
            // therefore leaves an empty uid map and a null seat list.
            UidForPlayer = new Dictionary<int, SeatInfo>();
            if (mSeatInfoList != null)
            {
                mSeatInfoList.Clear();
                mSeatInfoList = null;
            }
         
            if (mSnapshotData == null)
            {
                return;
            }
            //获取全局sid

            NetMod.Inst.Sid = mSnapshotData.Sid;
            PBRoomInfo roomInfo = mSnapshotData.RoomInfo;
            if (roomInfo != null && roomInfo.RoomId == -999)//0517新增需求，服务器返回-999，标识结束游戏
            {
                GameLoginOut();
                return;
            }
            // From here on roomInfo must be non-null, because SetRoomBaseInfo and SetRoomCoinInfo
            // read its fields without checking.
            SetSceneInfo(roomInfo);
            SetGameState();
            // The audio mode is applied before the seat data is rebuilt.
            if (roomInfo != null)
                WkAudioMod.Inst.SetWkAudioType(roomInfo.AudioModeId);
            SetRoomBaseInfo(roomInfo);
            DealPlayersInfo();
            DealMySeatInfo();
            DealAgoraInfo();
            SetRoomCoinInfo(roomInfo);
            SendBackToGame();
        }

        private void GameLoginOut()
        {
            // The kick is reported through the analytics helper before the room id is overwritten.
            string str = "<roommod> 被踢 房间id -999=";
            DaDianSystem.DaDian(new { wolf_error = str }, "wolf_error", "wolf_error", "");
            Debugger.LogError("bei ti !!!!!!!!!!!!!!!!!!!!!!!!!");
            RoomID = -999;
        }

        /// <summary>
        /// 51 is the default scene. An id of 35 is treated as the default. A missing config uses
        /// the id cached for this room, or else the default, which is then cached. A scene whose
        /// resource bundle is not loaded also falls back to the default.
        /// </summary>
        private void SetSceneInfo(PBRoomInfo roomInfo)
        {
            const int kDefaultSceneId = 51;
            var sceneId = kDefaultSceneId;
            // When BackgroundImgId is 0 or less, nothing here changes, and sceneInfo keeps its
            // previous value (null after ClearData).
            if (roomInfo != null && roomInfo.BackgroundImgId > 0)
            {
                Debugger.Log("roomInfo.BackgroundImgId = " + roomInfo.BackgroundImgId.ToString());
                sceneId = roomInfo.BackgroundImgId;
                if (sceneId == 35)
                {
                    sceneId = kDefaultSceneId;
                }

                // For example, BackgroundImgId 35 looks up scene 51. An id with no config row
                // takes the cache path below.
                var scenedata = ConfTableScene.Get(sceneId);
                if (scenedata == null)
                {
                    // A room that has hit a missing config before reuses the id stored then. Only
                    // the default id is ever stored, so this also gives scene 51.
                    if(cacheRandomScene.TryGetValue(roomInfo.RoomId, out var id))
                    {
                        scenedata = ConfTableScene.Get(id);
                    }
                    else
                    {
                        var newid = kDefaultSceneId;
                        scenedata = ConfTableScene.Get(newid);
                        cacheRandomScene.TryAdd(roomInfo.RoomId, newid);
                    }
                    
                    // Logged as an error whichever branch supplied the fallback.
                    Debugger.LogError("快照场景配置错误.BackgroundImgId = " + roomInfo.BackgroundImgId.ToString());
                }
               
                // scenedata is dereferenced with no check, so the default scene 51 must exist in
                // the scene table.
                var name = scenedata.sceneResource;
                // CheckResAbOnLoad gets the scene resource name and a fixed 2. A false result
                // switches to the default scene and its resource.
                if (!WK_GameUpdateMod.Inst.CheckResAbOnLoad(name, 2))
                {
                    scenedata = ConfTableScene.Get(kDefaultSceneId);
                    name = scenedata.sceneResource;
                }
                sceneInfo = scenedata;
                // Only the dawn avatar type switches the scene itself; other types just record
                // sceneInfo.
                if (inRoomAvatarType == (int)AvatarType.dawnType)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("ChangeScene", name);
                }
                
            }
        }

        /// <summary>
        /// Returns 0 while no scene is set. CurrentThemeConfig uses this value as its cache key.
        /// </summary>
        public int GetCurSceneTheme()
        {
            if (sceneInfo != null)
            {
                return sceneInfo.sceneTheme;
            }
            return 0;
        }

        /// <summary>
        /// Any InGame above 0 counts as in a game. Zero or a negative value clears the flag.
        /// </summary>
        private void SetGameState()
        {
            isInGame = false;
            if (mSnapshotData.InGame > 0)
            {
                isInGame = true;
            }
        }

        private void SetRoomBaseInfo(PBRoomInfo roomInfo)
        {
            // typeId and chanelName go into the shared params JSON, where other modules read them.
            AppConst._gameParamInfo["typeId"] = roomInfo.TypeId; //为0 时无此类型
            AppConst._gameParamInfo["chanelName"] = roomInfo.ChannelName; //房号 应为房间名称

            // Cleared so the audience list is fetched again for the new snapshot.
            audienceList = null;

            MySelfSeatInfo = null;
            // msCid is read through the type, so the cid is shared by the whole game.
            WolfKillGame.msCid = roomInfo.Cid;       //需要修改成带回的cid值
            RoomTableBoardId = roomInfo.GameType;     //桌子类型    room中有 此阶段为0 
            audienceCount = roomInfo.AudienceCount;  //房间观众人数
            RoomCreateType = (RoomCreateType)roomInfo.RoomCreateType;
            // The music option is handed to TableBoardMod rather than kept in this module.
            TableBoardMod.Inst.BgmOption = roomInfo.BgmOption; // 背景音乐 0 长寿 1 果冻
            Debugger.Log(string.Format("SetRoomBaseInfo bgmOption={0}", roomInfo.BgmOption));

        }

        /// <summary>
        /// Builds a placeholder for every seat on the board, fills in those named in the snapshot,
        /// and publishes the list, the uid map and the local seat.
        /// </summary>
        private void DealPlayersInfo()
        {
            // Seat ids run from 1 to the board's seat count, and list index = seat id - 1. On a
            // 9-seat board, seat 9 is index 8.
            List<SeatInfo> temp = new List<SeatInfo>();
            var list = mSnapshotData.SeatInfos;
            // allCount comes from the board config. A board id with no config throws here, before
            // any seat is built.
            int allCount = ConfTableBoardBase.Get(RoomTableBoardId).number; //房间总人数
            // leftCount is how many seats go on the left. GetHeadType puts every seat numbered
            // above it on the right.
            var leftCount = CommonUIUtils.GetLeftCount(allCount); //左侧人数
            for (int i = 0; i < allCount; i++)
            {
                SeatInfo seatInfo = new SeatInfo();
                seatInfo.SeatID = i + 1; //【ID更改】
                // The empty nickname marks a placeholder, and GetSeatIdByUid skips such seats.
                seatInfo.NickName = string.Empty;
                seatInfo.headType = GetHeadType(seatInfo.SeatID, leftCount);
                temp.Add(seatInfo);
            }

            // Collects the uids whose avatars are fetched after the loop.
            List<int> avatarUid = new List<int>();
            
            // Only the first allCount entries are used, taken in message order, not by seat
            // number. Each SeatNo must lie between 1 and allCount, or the index is out of range.
            int seatCount = list.Count > allCount ? allCount : list.Count;
            for (int j = 0; j < seatCount; ++j)
            {
               
                int seatId = list[j].SeatNo;
                int index = seatId - 1; //【ID更改】
                PBUserInfo userInfo = list[j].UserInfo;
                temp[index].UserID = userInfo.UserId;
                temp[index].NickName = userInfo.Nickname;
                temp[index].HeadImg = userInfo.HeadImg;
                temp[index].Gender = userInfo.Gender;
                temp[index].Grading = userInfo.Grading;
                temp[index].RoomOwner = list[j].RoomOwner;
                temp[index].Online = list[j].Online;
                temp[index].IsReady = list[j].Ready;
                temp[index].HeadFrame = userInfo.HeadFrame;
                temp[index].isTeacher = userInfo.Teacher;
                temp[index].GrainUrl = userInfo.GrainUrl;
                temp[index].SeasonRankLevel = userInfo.SeasonRankLevel;
                temp[index].lwRating = userInfo.LwRating;
                temp[index].superLwRating = userInfo.SuperLwRating;
                if (temp[index].UserID == Selrevio.Const.Store.userData.uid)
                {
                    // MySelfSeatInfo is the same object as this list entry. Ready, online and
                    // owner changes made through either one show in both, until a stand-up or
                    // sit-down replaces the list entry.
                    MySelfSeatInfo = temp[index];
                    // This is the seat number SendCSOnConnect sends on later reconnects.
                    AppConst._gameParamInfo["roomSeatNum"] = seatId;
                }
                else
                {
                    // Only other users' uids are collected, in message order.
                    avatarUid.Add(list[j].UserInfo.UserId);
                }
                // Every seated uid, the local user's included, maps to its list entry.
                UidForPlayer[list[j].UserInfo.UserId] = temp[index];
            }

            // The local user is left out of the avatar fetch; only other seated uids are
            // requested.
            AvatarNetMod.Inst.GetAvatarDataAll(avatarUid, false);
            // The list is published only after every seat is filled.
            mSeatInfoList = temp;
        }
       

        /// <summary>
        /// Runs after DealPlayersInfo, so a non-null MySelfSeatInfo here means the local user was
        /// found in a seat.
        /// </summary>
        private void DealMySeatInfo()
        {
            // A user who is not seated becomes an audience entry holding only their uid.
            if (MySelfSeatInfo == null)
            {
                MySelfSeatInfo = new SeatInfo();
                MySelfSeatInfo.UserID = Selrevio.Const.Store.userData.uid;
                MySelfSeatInfo.isAudience = true;
            }
            Debugger.Log("---------  " + MySelfSeatInfo?.ToString());
        }

        private void DealAgoraInfo()
        {
            var agoraList = mSnapshotData.AgoraInfos;
            // The snapshot must carry at least one voice channel entry; only the first is used.
            Events.WkAgora.ScOnConnect.SafeInvoke(agoraList[0].Name, agoraList[0].Token);
            // Runs right after the connect event for every snapshot, reconnects included.
            WolfKillAgoraMod.Inst.LeaveGameOpenAllRemote();
        }

        private void SetRoomCoinInfo(PBRoomInfo roomInfo)
        {
            // The event fires only when the coin requirement changes. Starting from 0, a first
            // value of 0 raises nothing.
            if (_needCoins != roomInfo.NeedCoins)
            {
                // Listeners receive the new value, and _needCoins is updated only after they run,
                // so the field still holds the old value while they run.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RoomNeedCoinChange", roomInfo.NeedCoins);
                _needCoins = roomInfo.NeedCoins;
            }
        }

        /// <summary>
        /// Called last by SetMSnapshotData, after SetGameState has set isInGame from the same
        /// snapshot.
        /// </summary>
        private void SendBackToGame()
        {
            // Auth is sent only when the snapshot says a game is already running.
            if (isInGame)
            {
                CSAuth data = new CSAuth();
                // Unlike SendCSOnConnect, this sends the whole cookie value without splitting it.
                data.Token = Selrevio.Const.Store.CookieValue;
                int roomId = RoomID;
                // RoomId goes as a decimal string, unlike the int in CSOnConnect. RoomName and
                // BoardId below are fixed values, not taken from the snapshot.
                data.RoomId = roomId.ToString();
                data.RoomName = "sdsd";
                data.BoardId = (int)LE_RoleBoardType.BOARD_ID_9_TABLE;
                Debugger.Log("快速回到游戏");
                Singleton<WebSocketManager>.Inst.Send((int)MsgId.Csauth, data.ToByteArray());
            }

        }

        /// <summary>
        /// Stores the message whatever its contents. A message of another type stores null.
        /// </summary>
        private void OnWxCodeInfo(System.Object obj)
        {
            SCWWChatroomWxCodeInfo msg = obj as SCWWChatroomWxCodeInfo;
            WxCodeInfo = msg;
        }

        /// <summary>
        /// The wait dialog closes before parsing. Any exception in the handling is turned into an
        /// OnILCodeMainException event rather than propagating.
        /// </summary>
        private void OnRecvConnect(System.Object obj)//Scs链接开局
        {
            DaDianSystem.DaDian(new { OnRecvConnect = "OnRecvConnect 收到快照" }, "wolf_game", "wolf_game", "");
            // The wait dialog closes even when the message fails the type check below.
            DlgWkWait._ins.Close();
            SCOnConnect msg = obj as SCOnConnect;
            if (msg != null)
            {
                try
                {
                    mSnapshotData = msg.PbSnapshot;
                    // RoomID is set from the snapshot before SetMSnapshotData runs, so the
                    // handlers it calls read the new room id.
                    RoomID = mSnapshotData.RoomInfo.RoomId;
                    Debug.Log("OnRecvConnect room id = " + mSnapshotData.RoomInfo.RoomId.ToString());
                    SetMSnapshotData();
                    // A room id of -999 stops here, before any state change.
                    if (mSnapshotData.RoomInfo.RoomId == -999)//0517新增需求，服务器返回-999，标识结束游戏,就不再跳转状态
                    {
                        return;
                    }
                    // Only the dawn avatar type enters the ROOM state from here.
                    if (inRoomAvatarType == (int)AvatarType.dawnType)
                    {
                        // The room state is entered only after the whole snapshot has been
                        // applied.
                        GameState.EnterState(EWKStates.ROOM);
                    }
                }
                catch (Exception e)
                {
                    // The event carries the exception's full text, stack trace included.
                    string err = "RoomMod.OnRecvConnect err== " + e.ToString();
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnILCodeMainException", err);
                }
            }
        }

        /// <summary>
        /// Clears the ready flag on the named seat and on the local copy, then tells seat
        /// listeners.
        /// </summary>
        private void OnPlayerCancelReady(System.Object obj)
        {
            SCUnReady msg = obj as SCUnReady;
            if (msg == null)
            {
                return;
            }

            // BaseSeatInfo must be present. A missing one throws before anything changes.
            int uid = msg.BaseSeatInfo.UserId;
            int seatId = msg.BaseSeatInfo.SeatNo;
            // The local copy is updated on its own, because MySelfSeatInfo may be an audience
            // entry that is in no list.
            if (MySelfSeatInfo != null && uid == MySelfSeatInfo.UserID)
            {
                MySelfSeatInfo.IsReady = false;
            }
            SeatInfo seatInfo = null;
            // mSeatInfoList must be non-null here; a snapshot must have arrived. If no seat
            // matches, the event still fires, with a null seat.
            for (int i = 0; i < mSeatInfoList.Count; i++)
            {
                if (mSeatInfoList[i].SeatID == seatId)
                {
                    mSeatInfoList[i].IsReady = false;
                    seatInfo = mSeatInfoList[i];
                    break;
                }
            }
            // Listeners get the seat number from the message even when no entry matched.
            Events.Room.OnRoomSeatInfoChanged.SafeInvoke(seatId, seatInfo);
        }

        /// <summary>
        /// Mirror of OnPlayerCancelReady, setting the ready flag instead of clearing it.
        /// </summary>
        private void OnPlayerReady(System.Object obj)
        {
            SCReady msg = obj as SCReady;
            if (msg == null)
            {
                return;
            }
            int uid = msg.BaseSeatInfo.UserId;
            int seatId = msg.BaseSeatInfo.SeatNo;
            if (MySelfSeatInfo != null && uid == MySelfSeatInfo.UserID)
            {
                MySelfSeatInfo.IsReady = true;
            }
            SeatInfo seatInfo = null;
            // As in OnPlayerCancelReady, only the first entry with the seat id is changed, and the
            // list must be non-null.
            for (int i = 0; i < mSeatInfoList.Count; i++)
            {
                if (mSeatInfoList[i].SeatID == seatId)
                {
                    mSeatInfoList[i].IsReady = true;
                    seatInfo = mSeatInfoList[i];
                    break;
                }
            }
            // The seat entry is null when no seat matched the message's seat number.
            Events.Room.OnRoomSeatInfoChanged.SafeInvoke(seatId, seatInfo);
        }

        private void OnOwnerBtnStateChange(System.Object obj)
        {
            SCStateChange msg = obj as SCStateChange;
            if (msg == null)
            {
                return;
            }
            // State 2 sets IsCanStart. The owner sound in that branch reads MySelfSeatInfo, which
            // is non-null after any snapshot.
            IsCanStart = msg.State == 2;
            // The join-button state plays the ready sound. Otherwise state 2 plays the owner-start
            // sound, but only when the local seat is owner.
            if (msg.State == (int)OwnerBtnState.JoinButtonState)
            {
                WkAudioMod.Inst.CheckAndPlayWkAudio(Audio_Cfg.kAudioKey_Ready);
            }
            else if (msg.State == 2 && MySelfSeatInfo.RoomOwner)
            {
                WkAudioMod.Inst.CheckAndPlayWkAudio(Audio_Cfg.kAudioKey_RoomOwnerStart);
            }
        }

        /// <summary>
        /// These board lookups read the result without a null check, so RoomTableBoardId must exist
        /// in the board config.
        /// </summary>
        public bool GetGameTypeIsBct()
        {
            return ConfTableBoardBase.Get(RoomTableBoardId).mode == (int)LE_RoleBoardRunMode.DefaultRunMode;
        }

        /// <summary>
        /// 0长寿 1果冻 2宝石
        /// </summary>
        /// <returns></returns>
        public bool GetGameTypeIs520()
        {
            // True when the board's run mode is the BaoShi mode. It throws for a board id with no
            // config.
            return ConfTableBoardBase.Get(RoomTableBoardId).mode == (int)LE_RoleBoardRunMode.BaoShiRunMode;
        }

        /// <summary>
        /// Same test as the parameterless overload, for any board id the caller names.
        /// </summary>
        public bool GetGameTypeIsBct(int tableId)
        {
            return ConfTableBoardBase.Get(tableId).mode == (int)LE_RoleBoardRunMode.DefaultRunMode;
        }

        /// <summary>
        /// Returns the raw mode of the current board, for callers that compare against more than
        /// one mode.
        /// </summary>
        public int GetCurBoardMode()
        {
            return ConfTableBoardBase.Get(RoomTableBoardId).mode;
        }

        /// <summary>
        /// Any positive specifiedBackgroundChange counts as a special background.
        /// </summary>
        public bool IsCurBoardSpecailBg()
        {
            return ConfTableBoardBase.Get(RoomTableBoardId).specifiedBackgroundChange > 0;
        }

        /// <summary>
        /// Handles a server stand-up. The seat entry is replaced by a placeholder, the uid leaves
        /// UidForPlayer, and the identity and seat events fire.
        /// </summary>
        public void OnPlayerStandUp(System.Object obj)
        {
            SCStandUp msg = obj as SCStandUp;
            if (msg != null)
            {
                PBBaseSeatInfo baseSeatInfo = msg.BaseSeatInfo;

                SeatInfo seatInfo = null;
                // Only the local copy is changed here. The list entry is replaced below by a new
                // SeatInfo, so MySelfSeatInfo stops sharing an object with the seat list.
                if (MySelfSeatInfo != null && baseSeatInfo.UserId == MySelfSeatInfo.UserID)
                {
                    MySelfSeatInfo.NickName = string.Empty;

                    // The local user loses mic permission as soon as they leave their seat.
                    WolfKillAgoraMod.Inst.SelfCanOpenMic = false;

                    MySelfSeatInfo.isAudience = true;
                }

                // mSeatInfoList must be non-null. A stand-up that arrives before the first
                // snapshot throws here.
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    if (mSeatInfoList[i].SeatID == baseSeatInfo.SeatNo)
                    {
                        if (mSeatInfoList[i].UserID != 0)
                        {
                            // A zero uid is skipped, so removing an empty seat leaves the map
                            // untouched.
                            UidForPlayer.Remove(mSeatInfoList[i].UserID);
                        }
                        // The seat is reset to an empty placeholder rather than removed, so the
                        // list keeps one entry per seat number.
                        mSeatInfoList[i] = new SeatInfo();
                        mSeatInfoList[i].NickName = string.Empty;
                        mSeatInfoList[i].SeatID = baseSeatInfo.SeatNo;
                        // The left-side count is derived from the total seat count, as
                        // DealPlayersInfo does, so a reset seat keeps its side.
                        int leftcount = CommonUIUtils.GetLeftCount(mSeatInfoList.Count);
                        mSeatInfoList[i].headType = GetHeadType(baseSeatInfo.SeatNo, leftcount);
                        seatInfo = mSeatInfoList[i];
                        break;
                    }
                }
                if (seatInfo != null)
                {
                    seatInfo.isAudience = true;
                }
                //座位的特权角色
                Events.Room.OnRoomIdentifyChange.SafeInvoke(baseSeatInfo.SeatNo, seatInfo);
                Events.Room.OnRoomSeatInfoChanged.SafeInvoke(baseSeatInfo.SeatNo, seatInfo);
            }
        }

        /// <summary>
        /// Handles a server sit-down. A new SeatInfo built from the message replaces the seat's
        /// list entry and is added to UidForPlayer.
        /// </summary>
        public void OnPlayerSitDown(System.Object obj)
        {
            SCSitDown msg = obj as SCSitDown;
            if (msg != null)
            {
                PBSeatInfo seatInfo = msg.SeatInfo;
                // A fresh entry is built rather than the old one edited, so code still holding the
                // old entry sees none of these values.
                SeatInfo temp = new SeatInfo();
                temp.SeatID = seatInfo.SeatNo;
                PBUserInfo userInfo = seatInfo.UserInfo;
                temp.UserID = userInfo.UserId;
                temp.NickName = userInfo.Nickname;
                temp.HeadImg = userInfo.HeadImg;
                temp.Gender = userInfo.Gender;
                temp.Grading = userInfo.Grading;
                temp.RoomOwner = seatInfo.RoomOwner;
                temp.IsReady = seatInfo.Ready;
                temp.Online = seatInfo.Online;
                temp.HeadFrame = userInfo.HeadFrame;
                temp.isAudience = false;
                temp.GrainUrl = userInfo.GrainUrl;
                temp.isTeacher = userInfo.Teacher;
                // The current list size serves as the seat total, as in DealPlayersInfo. The list
                // must be non-null.
                int leftcount = CommonUIUtils.GetLeftCount(mSeatInfoList.Count);
                temp.headType = GetHeadType(seatInfo.SeatNo, leftcount);
                temp.SeasonRankLevel = userInfo.SeasonRankLevel;
                temp.lwRating = userInfo.LwRating;
                temp.superLwRating = userInfo.SuperLwRating;
                // This matches only when MySelfSeatInfo already exists, which DealMySeatInfo
                // ensures after any snapshot.
                if (MySelfSeatInfo != null && temp.UserID == MySelfSeatInfo.UserID)
                {
                    // As in DealPlayersInfo, MySelfSeatInfo becomes the same object as the list
                    // entry set below.
                    MySelfSeatInfo = temp;
                    MySelfSeatInfo.isAudience = false;
                    AppConst._gameParamInfo["roomSeatNum"] = temp.SeatID;
                }

                // If no seat id matches, the list is unchanged, but UidForPlayer and the event
                // still get the new entry.
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    if (mSeatInfoList[i].SeatID == seatInfo.SeatNo)
                    {
                        mSeatInfoList[i] = temp;
                        break;
                    }
                }

                // UidForPlayer is created by SetMSnapshotData, so a sit-down before the first
                // snapshot throws here.
                UidForPlayer[seatInfo.UserInfo.UserId] = temp;

                Events.Room.OnRoomSeatInfoChanged.SafeInvoke(seatInfo.SeatNo, temp);
                // Avatar data is requested only for other users.
                if (seatInfo.UserInfo.UserId != Selrevio.Const.Store.userData.uid)
                {
                    // Other users' avatars load through this event here, while a full snapshot
                    // fetches them in one AvatarNetMod call.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("AvatarDataWillLoad", seatInfo.UserInfo.UserId);
                }
            }
        }

        private void OnRoomOwnerChange(System.Object obj)
        {
            SCRoomOwnerChange msg = obj as SCRoomOwnerChange;
            if (msg == null)
            {
                return;
            }

            // info is captured by the timer closure, so the delayed update applies this message's
            // uid and seat.
            var info = msg.BaseSeatInfo;
            if (delayTimer != null)
            {
                TimerManager.Instance.RemoveTimer(delayTimer);
                delayTimer = null;
            }
            // Any pending timer from an earlier message is removed first. When several owner
            // changes arrive within 0.5 s, only the last one is applied.
            delayTimer = TimerManager.Instance.CreateTimer(TimerType.OneShot, false, 0.5f, () =>
            {
                string owerNickName = string.Empty;
                if (MySelfSeatInfo != null)
                {
                    // The local flag is set by comparing uids, so it is set even when
                    // MySelfSeatInfo is not in the list.
                    MySelfSeatInfo.RoomOwner = (info.UserId == MySelfSeatInfo.UserID);
                }
                if (mSeatInfoList != null)
                {
                    for (int j = 0; j < mSeatInfoList.Count; j++)
                    {
                        // Only the seat named in the message can become owner, and only if its uid
                        // matches. Every other seat loses the flag, so at most one seat is owner.
                        if (mSeatInfoList[j].SeatID == info.SeatNo)
                        {
                            mSeatInfoList[j].RoomOwner = (info.UserId == mSeatInfoList[j].UserID);
                            owerNickName = mSeatInfoList[j].NickName;
                        }
                        else
                        {
                            mSeatInfoList[j].RoomOwner = false;
                        }
                    }
                }
                
                // Raised for every applied change, the first included. Only the toast below is
                // skipped on the first one.
                Events.Room.OnRoomOwnerChange.SafeInvoke();
                // -1 means no owner has been seen since Init. The first owner change is recorded
                // without a toast; only later changes to a different uid show one.
                if (mCurrOwnerUserId == -1)
                {
                    mCurrOwnerUserId = info.UserId;
                    return;
                }
                if (mCurrOwnerUserId != info.UserId)
                {
                    mCurrOwnerUserId = info.UserId;
                    // owerNickName stays empty if no seat matched the message's seat number.
                    CommonUIUtils.ShowToast(string.Format(WkStrHelper.GetSafeStr(10171009), owerNickName));
                }
            });
        }

        #endregion

        public override void OnStateChange()
        {
            base.OnStateChange();
        }
        #region --- 特权 下树、换桌、搬运、换服 ---

        /// <summary>
        /// Sends a stand-up request for another seated player. Any uid of 0 or less, or a uid with
        /// no seat, is logged and nothing is sent.
        /// </summary>
        public void OnRequestStandUp(long _uid, EStandUpState _state)
        {

            // _state is only logged; the request is the same for every state.
            if (_uid <= 0)
            {
                Debugger.LogError(" 数据异常  uid 为：" + _uid);
                return;
            }
            //先检查房间内玩家座位
            SeatInfo seatInfo = GetSeatInfoByUid(_uid);
            if (seatInfo == null)
            {
                Debugger.LogError($" 数据异常  uid {_uid} not fond seatInfo");
                return;
            }

            int seatId = seatInfo.SeatID;
            Debugger.Log("请求上树 _uid  " + _uid + "--座位 id " + seatId + "==房间 id  " + RoomID + "   state : " + (int)_state);
            CSStandUp acDataport = new CSStandUp();
            acDataport.BaseSeatInfo = new PBBaseSeatInfo();
            acDataport.BaseSeatInfo.SeatNo = seatId;//要踢出玩家的座位编号
            // RoomNum is the decimal string form of RoomID.
            acDataport.RoomNum = RoomID.ToString();//自定义房间：房间ID:官方队伍：游戏ID
            acDataport.GameType = 1;/*房间类型*/
            // The uid is narrowed to int for the message field.
            acDataport.BaseSeatInfo.UserId = (int)_uid;//几号玩家下杆
            // The seat list is not changed here. OnPlayerStandUp updates it when the server's
            // SCStandUp arrives.
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsstandUp, acDataport.ToByteArray());
        }
        #endregion
        #region //表情AI开关
        private void OnRecvAiBtnState(System.Object obj)
        {
            SCRoomAiButtonShow msg = obj as SCRoomAiButtonShow;
            // The message is cached so HandleSCSnapshotDataWhenDlgOpen can replay it to a view
            // opened after it arrived.
            _SCRoomAiButtonShow = msg;
            // The message and its AiButtonShowInfo are read with no null check.
            Debugger.LogError(msg.AiButtonShowInfo.IsShow.ToString());
            Events.Room.OnAiStateChange.SafeInvoke(msg.AiButtonShowInfo.IsShow);
        }

        public void HandleSCSnapshotDataWhenDlgOpen()
        {
            //快照可能在mgr打开之前触发了，导致监听不执行，这里要补充，等于在打开这个mgr的时候判断个初始值
            if (_SCRoomAiButtonShow != null)
            {
                Events.Room.OnAiStateChange.SafeInvoke(_SCRoomAiButtonShow.AiButtonShowInfo.IsShow);
            }
        }
        #endregion

        #region --- 特权 观众列表 ---

        private void OnRecvAdudienceCount(System.Object obj)
        {
            SCAudienceCount msg = obj as SCAudienceCount;
            if (msg != null)
            {
                // The list is fetched again only when the count changes. The new count is stored
                // after the request is sent, whatever its outcome.
                if (audienceCount != msg.Num)
                {
                    OnRequestAudienceList();
                }
                audienceCount = msg.Num;
                // Listeners receive the new count whether or not it changed.
                Events.Room.OnAudienceCountChanged.SafeInvoke(msg.Num);
            }
        }

        public void OnRequestAudienceList()
        {

            // audienceList stays null until a non-empty response arrives. An empty response leaves
            // it null.
            audienceList = null;
            CSAudienceList acDataport = new CSAudienceList();
            acDataport.RoomNum = RoomID;
            // The URL template takes RoomID. The callback runs later and parses the reply with
            // LitJson.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.Q_AudienceList, RoomID), (s) =>
            {
                if (!string.IsNullOrEmpty(s))
                {
                    //web返回空的话, 不处理
                    var jd = LitJson.JsonMapper.ToObject(s);
                    OnReciveAudienceListByHttp(jd);
                }
            });
        }

        public void OnJoinCrowd(Action<WKCrowd> callback = null)
        {
            if (crowdData != null)
            {
                // A cached crowd is returned at once, with no request.
                callback?.Invoke(crowdData);
                return;
            }

            // Without a snapshot and its room info, nothing is requested and the callback never
            // runs.
            if (mSnapshotData == null)
                return;

            if (mSnapshotData.RoomInfo == null)
                return;

            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.JoinCrowd, RoomID), (s) =>{
                if (!string.IsNullOrEmpty(s))
                {
                    //web返回空的话, 不处理
                    var data = JsonConvert.DeserializeObject<WKRootResponse>(s);
                    if (data.code == 0)
                    {
                        // data.data is turned back into JSON text with ToString and parsed again
                        // as WKCrowd.
                        var _crowd = JsonConvert.DeserializeObject<WKCrowd>(data.data.ToString());
                        // The callback runs only for the fetch that first fills crowdData. A later
                        // overlapping fetch replaces the data without calling back.
                        if (crowdData == null)
                        {
                            callback?.Invoke(_crowd);
                        }
                        crowdData = _crowd;
                    }
                }   
            });
        }

        public void OnReciveAudienceListByHttp(LitJson.JsonData jd)
        {
            List<WatchPlayerData> list = new List<WatchPlayerData>();
            // jd must contain a data array. A missing key throws before the list is stored.
            var dataJd = jd["data"];
            for (var i = 0; i < dataJd.Count; i++)
            {
                var userJd = dataJd[i];
                WatchPlayerData pData = new WatchPlayerData();
                // LitJson's explicit casts throw if userId is not an int or userImg/userNick are
                // not strings.
                pData.uid = (int)userJd["userId"];
                pData.iconStr = (string)userJd["userImg"];
                pData.name = (string)userJd["userNick"];
                list.Add(pData);
            }
            // The stored list and the dispatched list are the same object.
            audienceList = list;
            Events.Room.OnAudienceListResult.SafeInvoke(list);
        }

        /// <summary>
        /// Same message as OnRequestStandUp, but built from MySelfSeatInfo without a seat lookup.
        /// It does nothing while MySelfSeatInfo is null.
        /// </summary>
        public void RequestStandUp()
        {
            if (MySelfSeatInfo == null)
                return;
            CSStandUp acDataport = new CSStandUp();
            acDataport.BaseSeatInfo = new PBBaseSeatInfo();
            acDataport.BaseSeatInfo.SeatNo = MySelfSeatInfo.SeatID;//要踢出玩家的座位编号
            acDataport.RoomNum = RoomID.ToString();//自定义房间：房间ID:官方队伍：游戏ID
            acDataport.GameType = 1;/*房间类型*/
            acDataport.BaseSeatInfo.UserId = MySelfSeatInfo.UserID;//被踢玩家的ID
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsstandUp, acDataport.ToByteArray());
        }

        #endregion

        #region 进入设置房间前获取房间信息
        public async void GetRoomSetInfo(int type = (int)DeluxeViewType.baseInfo)
        {
            // 10000/1000f is 10f, in the same unit as the 15f passed by other callers.
            CommonUIUtils.ShowLoading(10000/1000f,10180006/*"连接中..."*/);
            // The loading view closes once the awaited POST returns, whatever the reply.
            string response = await Selrevio.HttpRequestUtil.POSTAsync(string.Format(LE_API_WolfKill.GetRoomSetInfo, RoomID), string.Empty);
            CommonUIUtils.HideLoading();
            Debugger.Log(response);
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            GetRoomSetInfoResponse responseObject = JsonConvert.DeserializeObject<GetRoomSetInfoResponse>(response);
            // A body that fails to parse, or parses to null, closes the loading view with no
            // toast.
            if (responseObject == null || responseObject.code != 0)
            {
                if (responseObject != null)
                {
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10190020)/*"获取房间信息失败"*/ + ":" + responseObject.message);
                }

                return;
            }
            Debugger.Log("GetRoomSetInfo:" + responseObject.data.cid);
            // type decides which dialog opens; the same room data goes to each.
            DealOpenView(type, responseObject.data);
        }

        /// <summary>
        /// Types other than 0, 1 and 2 open nothing.
        /// </summary>
        private void DealOpenView(int type,RoomSetInfo sInfo)
        {
            if (type == (int)DeluxeViewType.baseInfo/*0*/)
            {
                DlgDeluxeRoomConfig._ins.Open(null, null, sInfo);
            }
            else if (type == (int)DeluxeViewType.price/*1*/)
            {
                DlgDeluxeCoinSetting._ins.Open(null, null, sInfo);
            }
            else if (type == (int)DeluxeViewType.reward/*2*/)
            {
                DlgDeluxeOfferReward._ins.Open(null, null, sInfo);
            }
        }
        #endregion

        #region 请求设置豪华房间信息

        /// <summary>
        /// Sends every field of the chosen settings in one GET. Only type 0 shows feedback toasts
        /// and raises RefreshGameTime; other types give no feedback.
        /// </summary>
        public void SetRoomInfo(RoomSetChooseInfo setInfo, int type = (int)DeluxeViewType.baseInfo/*0*/)
        {
            // string.Format inserts the values as-is, the typed name and notice escaped. The
            // argument order must match the placeholders in the RoomSetInfo template.
            var url = string.Format(LE_API_WolfKill.RoomSetInfo, setInfo.Cid, setInfo.RoomId, Uri.EscapeDataString(setInfo.RoomName ?? string.Empty), Uri.EscapeDataString(setInfo.RoomNotice ?? string.Empty),
            setInfo.GameType, setInfo.RoomTag, setInfo.Naming, setInfo.DaySpeakDuration, setInfo.GrabIdentity, setInfo.ImgCover,
            setInfo.ShowNaming, setInfo.RoomBgImg, setInfo.AudioModeId, setInfo.KillWolf, setInfo.BuildTypeId, setInfo.LimitRating,
            setInfo.HomePageMatch, setInfo.FreeWheat,setInfo.OwnerWheat, setInfo.CoinsRoom, setInfo.needCoins, setInfo.wolfChannelState,setInfo.disableRoleIds,
            setInfo.bgPriority, setInfo.mode, setInfo.bgmOption);
            Debugger.Log("SetRoomInfo request:" + url);
            Selrevio.HttpRequestUtil.AsyncGet(url, ("" ), (data) => {
                Debugger.Log("SetRoomInfo response:" + data);
                GetRoomSetInfoResponse responseObject = JsonConvert.DeserializeObject<GetRoomSetInfoResponse>(data);
                if(responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    if (type == (int)DeluxeViewType.baseInfo/* 0*/)
                    {
                        // The server's message wins when present; otherwise a localised success
                        // string is shown.
                        CommonUIUtils.ShowToast(string.IsNullOrEmpty(responseObject.message) ? WkStrHelper.GetSafeStr(10190021) : responseObject.message);
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshGameTime");
                    }
                }
                else if (type == (int)DeluxeViewType.baseInfo/* 0*/ && responseObject != null)
                {
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10190022) + ": " + responseObject.message);
                }

            },false, false
           );
        }
        #endregion

        #region 获取豪华房间基础信息

        /// <summary>
        /// Refreshes only the star-rise red dot through GetUrl. There is no loading view and no
        /// toast on failure.
        /// </summary>
        public void GetBaseInfo_upStarRedDotType()
        {
            var url = string.Format(LE_API_WolfKill.BaseInfo, RoomID);
            GetUrl(url, "", (data) =>
            {
                GetBaseInfoResponse responseObject = JsonConvert.DeserializeObject<GetBaseInfoResponse>(data);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    // Either dot type above 0 turns the red dot on, and both at 0 turn it off.
                    IsHasStarRiseRedDot = responseObject.data.upStarRedDotType > 0 || responseObject.data.powerRankDotType > 0;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMemberRedDot");
                }
            });
        }
        /// <summary>
        /// Loads the room's base info into DeluxeRoomMod and then either opens the settings dialog
        /// or refreshes it by event.
        /// </summary>
        public void GetBaseInfo(bool openView = true)
        {
            var url = string.Format(LE_API_WolfKill.BaseInfo, RoomID);
            Debugger.Log($"GetBaseInfo request:{url}");
            CommonUIUtils.ShowLoading(10000/ 1000f,10180006/*"连接中..."*/);
            Selrevio.HttpRequestUtil.AsyncGet(url, "", (data) => {
                Debugger.Log("GetBaseInfo response:" + data);
                // The loading view closes before parsing, so it also closes when the reply cannot
                // be used.
                CommonUIUtils.HideLoading();
                GetBaseInfoResponse responseObject = JsonConvert.DeserializeObject<GetBaseInfoResponse>(data);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    DeluxeRoomMod.Inst.BaseInfo = responseObject.data;
                    IsHasStarRiseRedDot = responseObject.data.upStarRedDotType > 0 || responseObject.data.powerRankDotType > 0;
                    // If the settings dialog is already open, or openView is false, the open view
                    // is refreshed by event instead.
                    if (openView && !DlgWKDeluxeRoomSetting._ins.m_OnOpen)
                    {
                        DlgWKDeluxeRoomSetting._ins.Open(null, null, responseObject.data);
                    }
                    else
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshBaseRoomInfo", responseObject.data);
                    }
                }
                else if (responseObject != null)
                {
                    CommonUIUtils.ShowToast(responseObject.message);
                }
            }, false,false);
        }
        #endregion

        #region 豪华房间任务
        /// <summary>
        /// The same base-info endpoint, but for a room id the caller gives rather than RoomID.
        /// </summary>
        public void RequestGetDeluxeRoomInfo(int roomId, bool refresh = false, bool isPowerRank = false)
        {
            var url = string.Format(LE_API_WolfKill.BaseInfo, roomId);
            Selrevio.HttpRequestUtil.AsyncGet(url, "", (data) => {

                GetBaseInfoResponse responseObject = JsonConvert.DeserializeObject<GetBaseInfoResponse>(data);
                if (responseObject == null){
                    return;
                }    
                if (responseObject.code == (int)HttpCode.success)
                {
                    // With refresh true, the cached base info is updated and an event is raised;
                    // otherwise the info dialog opens with {isPowerRank, data}.
                    if (refresh)
                    {
                        DeluxeRoomMod.Inst.BaseInfo = responseObject.data;
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshDeluxeRoomInfo", responseObject.data);
                    }
                    else
                    {
                        DlgWKDeluxeRoomInfo._ins.Open(null, null, new object[] {isPowerRank,responseObject.data });
                    }
                }
                else{
                    CommonUIUtils.ShowToast(responseObject.message);
                }
            }, false,false);
        }
        #endregion

        #region 豪华房间流水设置

        /// <summary>
        /// Refreshes curOnlineStatus only, then raises RoomInvite_GetOnlineStatus. Failures are
        /// silent.
        /// </summary>
        public void GetSelectRoomExtend_OnlineStatus()
        {
            var url = string.Format(LE_API_WolfKill.SelectRoomExtend, RoomID);
            Debugger.Log("GetSelectRoomExtend request:" + url);
            Selrevio.HttpRequestUtil.AsyncGet(url, ("" ), (data) =>
            {
                SelectRoomExtendResponse responseObject = JsonConvert.DeserializeObject<SelectRoomExtendResponse>(data);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    curOnlineStatus = responseObject.data.onlineStatus;
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RoomInvite_GetOnlineStatus");
                }
            }, false, false
           );
        }
        //珠联璧合需要直接获取信息
        public void GetSelectRoomExtend(bool isShowCommonRoomConfig = true)
        {
            // Goes through GetUrl like GetBaseInfo_upStarRedDotType. The loading view appears only
            // when a config view will open.
            var url = string.Format(LE_API_WolfKill.SelectRoomExtend, RoomID);
            Debugger.Log("GetSelectRoomExtend request:" + url);
            if (isShowCommonRoomConfig)
            {
                CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            }
            GetUrl(url, "", (data) =>
            {
                Debugger.Log("GetSelectRoomExtend response:" + data);
                if (isShowCommonRoomConfig)
                {
                    CommonUIUtils.HideLoading();
                }

                SelectRoomExtendResponse responseObject = JsonConvert.DeserializeObject<SelectRoomExtendResponse>(data);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    curOnlineStatus = responseObject.data.onlineStatus;
                    if (isShowCommonRoomConfig)
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OpenCommonRoomConfig", responseObject.data);
                    }
                    else
                    {
                        // Without the config view, the follow state and build type are sent as two
                        // separate events.
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshFollowRoomState", responseObject.data.follow);
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetRoomBuildTypeId", responseObject.data.buildTypeId);
                    }
                }
                
            });
        }

        #endregion

        #region 投入房间
        public void ContributionToDeluxeRoom(int roomId, long coins = 0,long diamonds = 0, int enableUseTicket = 0)
        {
            // The template takes room id, coins, diamonds and the ticket flag, in that order.
            var url = string.Format(LE_API_WolfKill.Contribution, roomId, coins,diamonds, enableUseTicket);
            Debugger.Log("ContributionToDeluxeRoom request:" + url);
            Selrevio.HttpRequestUtil.AsyncGet(url, ("" ), (response) => {
                Debugger.Log("ContributionToDeluxeRoom response:" + response);
                ContributionResponse responseObject = JsonConvert.DeserializeObject<ContributionResponse>(response);
                if (responseObject == null) {
                    return;
                }
                switch (responseObject.code)
                {
                    case (int)HttpCode.success:
                        CommonUIUtils.ShowToast(10190023);//投入成功
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_DeluxeUpGradeCoinChoose", responseObject.data);
                        // A successful contribution also refreshes the wallet.
                        WkCurrencyMod.Inst.GetWallInfo();
                        break;
                    case (int)HttpCode.invalidArgument:
                        CommonUIUtils.ShowToast(responseObject.message);
                        break;
                    case (int)HttpCode.invalidDiamond:
                        CommonUIUtils.ShowToast("钻石余额不足");
                        break;
                    case (int)HttpCode.invalidCoin:
                        // The coin-shortage body carries a different data shape, so it is parsed
                        // again as ExchangeCoinResponse.
                        var responseObject2 = JsonConvert.DeserializeObject<ExchangeCoinResponse>(response);
                        if (responseObject2 != null)
                        {
                            DlgDeluxeUpgradeConform._ins.Open(null, null,responseObject2.data);
                        }
                        break;
                    case (int)HttpCode.invalidTicket:
                        {
                            // After the ticket prompt the request is sent again with coins set to
                            // 0, the same diamonds, and enableUseTicket 1.
                            CommonUIUtils.ShowDialogCommon(responseObject.message, 10180002, 10180001, () => { 
                                ContributionToDeluxeRoom(roomId, 0,diamonds, 1); 
                            }, null);
                        }
                        break;
                    default:
                        CommonUIUtils.ShowToast(responseObject.message);
                        break;
                }
            },false, false
           );
        }
        #endregion

        #region  发布豪华房间悬赏

        private int GetPlatform()
        {
            // Gift and prop requests send this value as platform. SendEmoji and the player-info
            // requests send AppConst.platform instead.
            return 44;
        }

        #endregion

        #region 设置豪华房间背景
        /// <summary>
        /// allCount is the left-side seat count. With 6, seats 1–6 get Left and seats 7 and up get
        /// Right.
        /// </summary>
        private EHeadType GetHeadType(int seatId, int allCount)
        {
            if (seatId > allCount)
            {
                return EHeadType.Right;
            }
            return EHeadType.Left;
        }

        /// <summary>
        /// Sends the uploaded cover address to the server. On success it stores the returned cover
        /// and flags the head image for refresh.
        /// </summary>
        private void UploadAvatarUrl(string url, Action callBack)
        {
            // The query string carries the room id and the cover address after roomCover=.
            var fetch = "&roomNum=" + RoomID + "&roomCover=" + url;
            Debugger.Log("UploadAvatarUrl:" + fetch);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.UploadAvatar, fetch, (json) =>
            {
                Debugger.Log("AvatarUpload " + json);
                if (string.IsNullOrEmpty(json))
                {
                    CommonUIUtils.ShowToast(10190024);//上传头像失败
                    return;
                }
                SetRoomImgCoverResponse responseObject = JsonConvert.DeserializeObject<SetRoomImgCoverResponse>(json);
                if (responseObject == null)
                {
                    return;
                }

                if (responseObject.code != 0)
                {
                    Debugger.LogError("AvatarUpload error = " + json);
                    CommonUIUtils.ShowToast(WkStrHelper.GetSafeStr(10190024)/*"上传头像失败"*/ + ": " + responseObject.message);
                }
                else
                {
                    DeluxeImgCover = responseObject.data.roomCover;
                    // Readers of IsDeluxeRoomRoleHeadUpdate must lock the same LockObject for this
                    // write to be paired with their read.
                    lock (LockObject)
                    {
                        IsDeluxeRoomRoleHeadUpdate = true;
                    }
                    // callBack runs only on success.
                    callBack?.Invoke();
                }

            },false,false);
        }


        public void ChoosePictureFromNative()
        {
            // The listener is added before opening the picker and removed on the first callback,
            // so each Photo call is handled once.
            AMessageProcess.AddMessageListenerStr(BridgeProt.ProcessID_Photo, OnPhotoFinish);
            RALBETOR.Photo((int)CommonSDKMediaType.picture, true, false, true, "", true, 1, 0);
        }

        private void OnPhotoFinish(string param)
        {
            AMessageProcess.DelMessageListenerStr(BridgeProt.ProcessID_Photo, OnPhotoFinish);
            Debug.LogError("OnPhotoFinish " + param);
            var path = "";
            CommonSDKBackData jso = JsonConvert.DeserializeObject<CommonSDKBackData>(param);
            // Import builds read path straight from the reply. Other builds read the first media
            // entry and prefer its path over its url.
            if (AppConst.IsImport) 
            {
                if (string.IsNullOrEmpty(jso.path) && string.IsNullOrEmpty(jso.url))
                {
                    return;
                }
                // When only url is set in this branch, path stays empty and the upload below is
                // skipped.
                path = jso.path;
            }
            else
            {
                if (jso == null || jso.mediaList.Count <= 0)
                {
                    return;
                }
                CommonMediaData data = jso.mediaList[0];

                path = data.path;
                if (string.IsNullOrEmpty(path))
                {
                    path = data.url;
                }
            }

            // Nothing is uploaded when no local path was found.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            if (path.StartsWith("file://"))
            {
                path = path.Substring(6);
            }

            // The first callback does nothing. The second callback's argument is appended to a
            // fixed address prefix and passed to UploadAvatarUrl with no follow-up action.
            AliyunFileUploader.UploadFile(path, "", (a) => {}, (a) =>
            {
                UploadAvatarUrl("https://share.cdn.example/" + a, null);
            }, false);
        }

        #endregion

        #region Heart Beating


        public void EnterRoom()
        {
            StartHeartBeat();
        }

        public void LeaveRoom()
        {
            StopHeartBeat();
        }

        /// <summary>
        /// Reset is a full Dispose: listeners are removed and room data cleared.
        /// </summary>
        public void Reset()
        {
            Dispose();
        }

        public void StartHeartBeat()
        {
        }

        public void StopHeartBeat()
        {
        }

        #endregion
        #region 表情
        public void RequestEmoticonList()
        {
            if (mSnapshotData == null)
            {
                return;
            }
            // Only the snapshot is null-checked; its RoomInfo must also be set.
            var fetch = "&cid=" + mSnapshotData.RoomInfo.Cid + "&roomId=" + mSnapshotData.RoomInfo.RoomId;
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.PLAYER_EMOJI_LIST, fetch, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                var data = JsonConvert.DeserializeObject<PlayerRootResponse>(json);
                if (data != null && data.code == ((int)HttpCode.success))
                {
                    var _emojiList = data.data.emojis;
                    // Props are appended to the emoji list itself before it is dispatched.
                    if (data.data.props != null)
                    {
                        // AddRange changes the parsed emoji list itself, so the event carries the
                        // emojis followed by the props.
                        _emojiList.AddRange(data.data.props);
                    }
                    
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_EmoticonList", _emojiList);
                }
            }, true);
        }
        #endregion

        #region 礼物相关
        public void RequestGiftList()
        {
            if (mSnapshotData == null)
            {
                return;
            }
            var fetch = "&cid=" + mSnapshotData.RoomInfo.Cid;
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GIFT_BOX_GIFT_LIST, fetch, (json) =>
            {
                WKGiftResponse rootResponse = JsonConvert.DeserializeObject<WKGiftResponse>(json);
                // These gift endpoints report status in error rather than code.
                if (rootResponse != null && rootResponse.error == 0 && rootResponse.data != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_GiftList", rootResponse.data);
                }
            },false,false);
        }
        /// <summary>
        /// RequestMagicList and RequestBagList call the same endpoint. They differ only in the
        /// navid value, 7 or 3, and in the event they raise.
        /// </summary>
        public void RequestMagicList()
        {
            var fetch = "&cid=" + Cid + "&navid=" + 7;
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GIFT_HAVE_GIFT_LIST, fetch, (json) =>
            {
                WKGiftResponse rootResponse = JsonConvert.DeserializeObject<WKGiftResponse>(json);
                if (rootResponse != null && rootResponse.error == 0 && rootResponse.data != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_MagicList", rootResponse.data);
                }
            }, false, false);
        }
        public void RequestBagList()
        {
            var fetch = "&cid=" + Cid + "&navid=" + 3;
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GIFT_HAVE_GIFT_LIST, fetch, (json) =>
            {
                WKGiftResponse rootResponse = JsonConvert.DeserializeObject<WKGiftResponse>(json);
                if (rootResponse != null && rootResponse.error == 0 && rootResponse.data != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_BagList", rootResponse.data);
                }
            }, false, false);
        }

        /// <summary>
        /// Builds the barrage view data from a gift message. obj must be an SCShowGoodEffect, since
        /// msg is used without a null check.
        /// </summary>
        public void ShowGiftBarrage(System.Object obj)
        {
            SCShowGoodEffect msg = obj as SCShowGoodEffect;
            var giveUserId = Convert.ToInt32(msg.GiveUserId);
            WKGiftBarrageData data = new WKGiftBarrageData();
            data.senderUid = giveUserId;
            data.giftUserName = msg.RecvUserNickname;
            data.giftSenderName = msg.UserNickname;
            data.receiverUids = msg.ReceiveUserId;
            data.giftnum = Convert.ToInt32(msg.GoodsNum);
            data.userHeadImg = msg.UserHeadImg;
            data.giftId = Convert.ToInt32(msg.GoodsId);
            data.giftImg = msg.GoodsImg;
            // isSelf is true when the receiver ids include the sender's id.
            data.isSelf = msg.ReceiveUserId.Contains(giveUserId.ToString());
            DlgWKShowGiftBarrage._ins.Open(null, null, data);
        }
        /// <summary>
        /// Passes the emoji message and the seat transform map together to the emoji view's
        /// PreOpen.
        /// </summary>
        public void ShowGiftEmoji(System.Object obj, Dictionary<int, Transform> wheatPosDic)
        {
            SCShowEmojiEffect msg = obj as SCShowEmojiEffect;
            DlgWKShowEmojiNew._ins.PreOpen(null, null, new object[] { msg, wheatPosDic });
        }
        public void RequestSendEmoji(int giftId, int sendNum, string uidStr, bool isTotal = false)
        {
            // The special ids are sent through the gift path with confirmation, not as emojis.
            if (ConfigClient.kSpecialEmojiIds.Contains(giftId))
            {
                SendGift(giftId, sendNum, uidStr, true, isTotal);
                return;
            }
            SendEmoji(giftId, sendNum, uidStr);
        }


        void AddGiftTime()
        {
            // This is only reached after GetCanSendGift has returned true, so no earlier timer is
            // live when this one is created.
            giftTimer = TimerManager.Instance.CreateTimer(TimerType.OneShot, false, kDelayGiftTime, () =>
            {
                RemoveGiftTime();
            });
        }

        /// <summary>
        /// Called by the lock timer when it fires and by each send reply. The lock therefore ends
        /// at the reply or after five seconds, whichever comes first.
        /// </summary>
        void RemoveGiftTime()
        {
            if (giftTimer != null)
            {
                TimerManager.Instance.RemoveTimer(giftTimer);
                giftTimer = null;
            }
        }
        /// <summary>
        /// 5s冷却时间, 发送时间加锁
        /// </summary>
        /// <returns></returns>
        bool GetCanSendGift()
        {
            // A null timer means no send is pending; otherwise the user is told to slow down.
            if (giftTimer == null)
            {
                return true;
            }
            else
            {
                CommonUIUtils.ShowToast(10190108); //"操作太快了, 歇一歇吧!"
                return false;
            }
        }

        /// <summary>
        /// Sends an emoji under the shared send lock. The reply refreshes money, opens recharge,
        /// offers a diamond purchase, or shows the server's message.
        /// </summary>
        public void SendEmoji(int emojiId, int num, string uids, bool isConfirm = true)
        {
            if (!GetCanSendGift())
            {
                return;
            }

            // isConfirm true sends diamondConsume=1. After code -3 the user may confirm buying
            // with diamonds, and the request is sent again with diamondConsume=0.
            int _isConfirm = isConfirm ? 1 : 0;
            var fetch = $"&cid={mSnapshotData.RoomInfo.Cid}&roomId={RoomID}&combo={num}&emojiId={emojiId}&receiveUserId={uids}&platform={AppConst.platform}&diamondConsume={_isConfirm}";
            // The try block covers only building and sending the request. The response callback
            // runs later, and any exception thrown inside it is not caught here.
            try
            {
                // The lock is taken before the request, and every reply, empty or not, releases
                // it.
                AddGiftTime();
                CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
                Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.SEND_EMOJI, fetch, (json) =>
                {
                    RemoveGiftTime();

                    CommonUIUtils.HideLoading();
                    if (string.IsNullOrEmpty(json))
                    {
                        //web返回空的话, 不处理
                        CommonUIUtils.ShowToast("数据获取失败");
                        return;
                    }

                    WKSendEmojiResponse rootResponse = JsonConvert.DeserializeObject<WKSendEmojiResponse>(json);

                    if (rootResponse.code == 0)
                    {
                        // A successful send refreshes the money display.
                        TablePlayerMod.Inst.GetMoney(null);
                    }
                    else if (rootResponse.code == -2)
                    {
                        // -2 opens the recharge dialog, with no retry.
                        DlgWKIosRecharge._ins.Open(null, null, null);
                    }
                    else if (rootResponse.code == -3)
                    {
                        CommonUIUtils.ShowDialogCommon("表情数量不足，是否用钻石购买", 10180002, 10180001, () =>
                        {
                            SendEmoji(emojiId, num, uids, false);
                        }, null);
                    }
                    else
                    {
                        CommonUIUtils.ShowToast(rootResponse.message);
                    }

                },false,false);
            }
            catch (Exception)
            {
                Debugger.LogError("===========json解析失败=============");
            }

        }

        public int GetRemind()
        {
            // Returns 2 while the current time is at or before the stored "SendGiftTotal" value,
            // and 1 after it. The stored string must parse as an int, or Convert.ToInt32 throws.
            long remind = Utils.GetCurrentTime();
            var SendGiftTotal = PlayerPrefs.GetString("SendGiftTotal", "0");
            //小于72小时不需要提醒
            if (remind <= System.Convert.ToInt32(SendGiftTotal))
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// Sends a gift under the shared send lock. Success refreshes money and raises the gift
        /// animation event; other codes open recharge, ask for confirmation, or show the error.
        /// </summary>
        public void SendGift(int giftid, int num, string uids, bool isConfirm = true, bool sendToAll = false, int remind = 0)
        {
            if (!GetCanSendGift())
            {
                return;
            }

            // actId, anonymous, gameId and giftsource are the same on every request.
            int actId = 199;
            int platform = GetPlatform();
            int anonymous = 0;
            int gameId = 1;
            int giftsource = 1;
            //isConfirm 接口是反的, 0需要用户确认
            int _isConfirm = isConfirm ? 0 : 1;

            // For example, isConfirm true sends pay_sure=0. The -1100 retry passes false and sends
            // pay_sure=1, with the remind value from GetRemind.
            var fetch = $"&cid={mSnapshotData.RoomInfo.Cid}&giftid={giftid}&id={giftid}&num={num}&uids={uids}&actid={actId}&platform={platform}&anonymous={anonymous}&gameid={gameId}&giftsource={giftsource}&tid={RoomID}&is_whole_wheat={0}&pay_sure={_isConfirm}&remind={remind}";
            AddGiftTime();
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.SEND_GIFT, fetch, (json) =>
            {
                RemoveGiftTime();
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                WKSendGiftResponse rootResponse = JsonConvert.DeserializeObject<WKSendGiftResponse>(json);
                if (rootResponse.error == 0)
                {
                    TablePlayerMod.Inst.GetMoney(null);
                    // On success giftinfo must be present; the event carries its svga value.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Nim_Event_SendGift", rootResponse.giftinfo.svga);
                }
                else if (rootResponse.error == -2)
                {
                    DlgWKIosRecharge._ins.Open(null, null, null);
                }
                else if (rootResponse.error == -1100)
                {
                    var tip = rootResponse.error_msg;
                    // A tips entry in data replaces error_msg as the dialog text.
                    if (rootResponse.data != null && rootResponse.data.Count > 0)
                    {
                        tip = rootResponse.data[0].tips;
                    }
                    // The same "SendGiftTotal" key is passed here, and the retry sends the remind
                    // value from GetRemind.
                    CommonUIUtils.ShowMessageBoxByDay("提示", Utils.HtmlRichTextToUnity(tip), () =>
                    {
                        var nextRemind = GetRemind();
                        SendGift(giftid, num, uids, false, false, nextRemind);
                    }, null, null, null, "SendGiftTotal");
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },false,false);
        }

        /// <summary>
        /// Like SendGift but for the give endpoint. uids go as teacherid, worth and is_whole_wheat
        /// pass through unchanged, and no pay flag is sent.
        /// </summary>
        public void GiveGift(int giftid, int num, string uids, int worth, int is_whole_wheat, bool isTotal = false, int remind = 0)
        {
            if (!GetCanSendGift())
            {
                return;
            }
        
            int platform = GetPlatform();
            int anonymous = 0;
            int gameId = 1;
            int giftsource = 1;
        
            int roomId = RoomID;
            var fetch = $"&giftid={giftid}&teacherid={uids}&num={num}&cid={mSnapshotData.RoomInfo.Cid}&worth={worth}&is_whole_wheat={is_whole_wheat}&platform={platform}&anonymous={anonymous}&gameid={gameId}&giftsource={giftsource}&tid={roomId}&remind={remind}";
            AddGiftTime();
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GIVE_GIFT, fetch, (json) =>
            {
                RemoveGiftTime();
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                WKSendGiftResponse rootResponse = JsonConvert.DeserializeObject<WKSendGiftResponse>(json);

                // Success also needs giftinfo. Without it the reply falls to the else branch and
                // toasts error_msg.
                if (rootResponse.error == 0 && rootResponse.giftinfo != null)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GETGIVEBAGLIST_WK", rootResponse.giftinfo);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NIM_EVENT_SEND_GIFT_WK", rootResponse.giftinfo.svga);
                }
                else if (rootResponse.error == -1100)
                {
                    var tip = rootResponse.error_msg;
                    if (rootResponse.data != null && rootResponse.data.Count > 0)
                    {
                        tip = rootResponse.data[0].tips;
                    }
                    CommonUIUtils.ShowMessageBoxByDay("提示", Utils.HtmlRichTextToUnity(tip), () =>
                    {
                        var nextRemind = GetRemind();
                        // The retry repeats the same gift, count, receivers, worth and whole-wheat
                        // value with the remind value from GetRemind.
                        GiveGift(giftid, num, uids, worth, is_whole_wheat, false, nextRemind);
                    }, null, null, null, "SendGiftTotal");
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },false,false);
        }

        /// <summary>
        /// Buys a magic gift under the shared send lock. When isOpen is true, the result opens the
        /// contents view.
        /// </summary>
        public void SendMagicGift(int giftid, int num, string uids, bool isOpen = true, bool isNimMod = false, bool isConfirm = true, bool sendToAll = false, int remind = 0)
        {
            if (!GetCanSendGift())
            {
                return;
            }
            int actId = 199;
            int platform = GetPlatform();
            int anonymous = 0;
            int gameId = 1;
            int giftsource = 1;
            //isConfirm 接口是正的, 1需要用户确认
            int _isConfirm = isConfirm ? 1 : 0;
        
            // uids is sent empty when both isOpen and isNimMod are true; otherwise the given uids
            // are sent.
            var fetch = $"&cid={mSnapshotData.RoomInfo.Cid}&giftid={giftid}&id={giftid}&num={num}&uids={(isOpen && isNimMod ? "" : uids)}&actid={actId}&platform={platform}&anonymous={anonymous}&gameid={gameId}&giftsource={giftsource}&tid={RoomID}&pay_confirm={_isConfirm}&remind={remind}";
            AddGiftTime();
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.BUY_GIFT, fetch, (json) =>
            {
                RemoveGiftTime();
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                WKMagicGiftResponse rootResponse = JsonConvert.DeserializeObject<WKMagicGiftResponse>(json);

                if (rootResponse.error == 0)
                {
                    TablePlayerMod.Inst.GetMoney(null);
                    // With isOpen false, a successful purchase only refreshes money.
                    if (isOpen)
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OPENBOXRESETLIST_WK", rootResponse.data);
                        DlgWKShowOpenGift._ins.Open(null, null, rootResponse.data);
                    }
                }
                else if (rootResponse.error == -2)
                {
                    DlgWKIosRecharge._ins.Open(null, null, null);
                }
                else if (rootResponse.error == -1100)
                {
                    CommonUIUtils.ShowMessageBoxByDay("提示", rootResponse.error_msg, () =>
                    {
                        var nextRemind = GetRemind();
                        // The retry passes isConfirm false, so pay_confirm=0 is sent, and
                        // sendToAll false.
                        SendMagicGift(giftid, num, uids, isOpen, isNimMod,false,false,nextRemind);
                    }, null, null, null, "SendGiftTotal");
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },false,false);
        }
        /// <summary>
        /// Fetches the record list for one gift and dispatches it. A nonzero error shows nothing
        /// once the loading view has closed.
        /// </summary>
        public void GetMagicRecord(int giftId)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            var fetch = "&giftid=" + giftId;
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.Get_Magic_Record, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                if (rootResponse.error == 0)
                {
                    // data is re-serialised with ToString and parsed again as the typed list.
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_MagicRecord", JsonConvert.DeserializeObject<List<MagicRecordResponse>>(rootResponse.data.ToString()));
                }

            },false,false);
        }

        /// <summary>
        /// OpenGold and OpenMagic do not check the send lock. Repeated taps are not throttled here.
        /// </summary>
        public void OpenGold(int giftId, int num, bool isConfirm = true)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            int _isConfirm = isConfirm ? 1 : 0;
            // pay_confirm is 1 for the first request. The -1100 retry below sends 0 after the
            // payment notice.
            var fetch = $"&giftid={giftId}&num={num}&cid={mSnapshotData.RoomInfo.Cid}&pay_confirm={_isConfirm}";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.Open_Gold, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                if (rootResponse.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_OpenGold", JsonConvert.DeserializeObject<List<OpenMagicResponse>>(rootResponse.data.ToString()));
                }
                else if (rootResponse.error == -2)
                {
                    DlgWKIosRecharge._ins.Open(null, null, null);
                }
                else if (rootResponse.error == -1100)
                {
                    CommonUIUtils.ShowDialogCommon("将用<color=#ff6691>钻石或点点币</color>进行支付", 10180002, 10180001, () =>
                    {
                        OpenGold(giftId, num, false);
                    }, null);
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },false,false);
        }

        /// <summary>
        /// Same flow as OpenGold, against the Buy_Magic endpoint, raising WK_GIFT_OpenMagic.
        /// </summary>
        public void OpenMagic(int giftId, int num, bool isConfirm = true)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            int _isConfirm = isConfirm ? 1 : 0;
            var fetch = $"&giftid={giftId}&num={num}&cid={mSnapshotData.RoomInfo.Cid}&pay_confirm={_isConfirm}";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.Buy_Magic, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                Debugger.Log(json);
                RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(json);
                if (rootResponse.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_OpenMagic", JsonConvert.DeserializeObject<List<OpenMagicResponse>>(rootResponse.data.ToString()));
                }
                else if (rootResponse.error == -2)
                {
                    DlgWKIosRecharge._ins.Open(null, null, null);
                }
                else if (rootResponse.error == -1100)
                {
                    CommonUIUtils.ShowDialogCommon("将用<color=#ff6691>钻石或点点币</color>进行支付", 10180002, 10180001, () =>
                    {
                        OpenMagic(giftId, num, false);
                    }, null);
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },false,false);
        }
        /// <summary>
        /// apiver=1 is always appended. Only error 0 raises WK_GIFT_GetGiftInfo; any other value
        /// shows nothing.
        /// </summary>
        public void GetGiftInfoById(int giftId)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            var fetch = "&giftid=" + giftId + "&apiver=1";
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_Gift_INFO, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                WKMagicGiftInfoResponse rootResponse = JsonConvert.DeserializeObject<WKMagicGiftInfoResponse>(json);
                if (rootResponse.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_GetGiftInfo", rootResponse.data);
                }

            },false,false);
        }
        /// <summary>
        /// 购买道具
        /// </summary>
        public void BuyProp(int propId, string propName)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);

            // The query carries prop id, the snapshot's cid and RoomID, with a fixed gameAppId of
            // 1.
            var fetch = string.Format( "&propId={0}&cid={1}&roomNum={2}&gameAppId=1", propId, mSnapshotData.RoomInfo.Cid, RoomID);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.BUY_PROP, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }

                WKCommonResponse rootResponse = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                // Success refreshes money, names the prop in a toast and asks for the emoji list
                // again through an event. Codes other than 0 and -2 show nothing.
                if (rootResponse.code == 0)
                {
                    TablePlayerMod.Inst.GetMoney(null);

                    CommonUIUtils.ShowToast(string.Format("购买" + propName + "成功"));
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_GIFT_RequestEmojiList");
                }
                else if (rootResponse.code == -2)
                {
                    DlgWKIosRecharge._ins.Open(null, null, null);
                }

            },false, false);
        }
        /// <summary>
        /// 使用道具
        /// </summary>
        public void UseProp(int propId)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);

           var fetch = string.Format("&propId={0}&roomNum={1}&platform={2}&gameAppId=1", propId, RoomID, GetPlatform());
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.USE_PROP, fetch, (json) =>
            {
                CommonUIUtils.HideLoading();
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    CommonUIUtils.ShowToast("数据获取失败");
                    return;
                }
                WKCommonResponse rootResponse = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                // Both success and failure show a toast; failure shows the server's message.
                if (rootResponse.code == 0)
                {
                    CommonUIUtils.ShowToast("道具使用成功");
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.message);
                }

            },false,false);
        }
        #endregion

        #region 房主功能: 踢/封/禁/禁止发言
        //房主T人
        public void SendScKickInfo(int userId)
        {
            // The operator's own uid is the second template value. The reply is ignored.
            var fetch = string.Format(LE_API_WolfKill.KickOutUser, userId, Selrevio.Const.Store.userData.uid);
            Selrevio.HttpRequestUtil.AsyncGet(fetch, "", (data) =>
            {
            },false, false);
        }

        //封场
        public void SendBanMatch(int userId)
        {
            // The room id comes from the snapshot's room info rather than RoomID. A toast appears
            // only on success.
            var fetch = string.Format(LE_API_WolfKill.BanMatch, userId, mSnapshotData.RoomInfo.RoomId);
            Selrevio.HttpRequestUtil.AsyncGet(fetch, "", (json) =>
            {
                RootHttpResponse rootResponse = JsonConvert.DeserializeObject<RootHttpResponse>(json);
                if (rootResponse.code == 0)
                {
                    CommonUIUtils.ShowToast(rootResponse.message);
                }
            },false, false);
        }
        //禁止进入
        public void SendBanPlayer(int userId)
        {
            // Template order is target uid, cid, then room id.
            var fetch = string.Format(LE_API_WolfKill.BanUser, userId, mSnapshotData.RoomInfo.Cid, mSnapshotData.RoomInfo.RoomId);
            Selrevio.HttpRequestUtil.AsyncGet(fetch, "", (json) =>
            {
                RootHttpResponse rootResponse = JsonConvert.DeserializeObject<RootHttpResponse>(json);
                if (rootResponse.code == 0)
                {
                    CommonUIUtils.ShowToast(rootResponse.message);
                }
            },false, false);
        }

        public void SendDeductPlayer(int userId)
        {
            // Template order is target uid, then cid. As with the ban calls, only success shows a
            // toast.
            var fetch = string.Format(LE_API_WolfKill.DeductUser, userId, mSnapshotData.RoomInfo.Cid);
            Selrevio.HttpRequestUtil.AsyncGet(fetch, "", (json) =>
            {
                RootHttpResponse rootResponse = JsonConvert.DeserializeObject<RootHttpResponse>(json);
                if (rootResponse.code == 0)
                {
                    CommonUIUtils.ShowToast(rootResponse.message);
                }
            },false, false);
        }

        public void OnSckickNotify(System.Object obj)
        {
            Debugger.LogError("OnSckickNotify!!!!!!!!!!!!");
            string str = "<roommod> 踢人打点！！++OnSckickNotify！！！！！！！";
            DaDianSystem.DaDian(new { wolf_error = str }, "wolf_error", "wolf_error", "");
            SCKickNotify msg = obj as SCKickNotify;
            /* 
              int32                      UserId             =1;//被踢玩家的ID
              int32                      Reason             =2;//原因
           */
            if (msg == null)
            {
                return;
            }
            // Messages for other users are ignored. The socket is cleared before the dialog so no
            // further room messages arrive, and StopGame runs from the callback passed to the
            // dialog.
            if (msg.UserId == Selrevio.Const.Store.userData.uid)
            {
                // After this, no more room messages arrive until a new connection is made.
                Singleton<WebSocketManager>.Inst.Clear();
                DlgWkMessage._ins.Open(() => { WolfKillGame.Instance.StopGame(); }, null, WkStrHelper.GetSafeStr(/*"您已被踢出房间！"*/10190081));
            }
        }

        //sc_twenter_room_ret
        public void OnSctwenterRoomRet(System.Object obj)
        {
            // A null message or one of another type is ignored.
            if (obj == null)
            {
                return;
            }
            SCTWEnterRoomRet msg = obj as SCTWEnterRoomRet;
            if (msg == null)
            {
                return;
            }
            // The stored local uid is overwritten with the one the server returns.
            Selrevio.Const.Store.userData.uid = msg.UserId;

            var message = msg.Params;
            if (message != null && message.Count > 0)
            {
                foreach (var item in msg.Params)
                {
                    // The first "result" entry with a nonzero code opens the lock dialog and ends
                    // processing; later entries are not read.
                    if (item.FuncName == "result")
                    {
                        if (item.Code != 0)
                        {
                            DlgWkLock._ins.Open(null, null, item.Value);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the invitation text in a two-button dialog.
        /// </summary>
        public void OnScwwroomInvitation(System.Object obj)
        {
            SCWWRoomInvitation msg = obj as SCWWRoomInvitation;
            // The left button only closes the dialog; the right one accepts the invitation for
            // msg.RoomId.
            if (msg == null)
            {
                return;
            }
            DialogCommonParam param = new DialogCommonParam()
            {
                text = msg.InvitationInfo.Context,
                leftBtnText = WkStrHelper.GetSafeStr(10180002),//10180002
                rightBtnText = WkStrHelper.GetSafeStr(10180001),//10180001
                leftBtnAction = () =>
                {
                },
                rightBtnAction = () =>
                {
                    DeluxeRoomMod.Inst.AgreeInvitation(msg.RoomId);
                },
                textFontSize = 38,
            };

            DialogCommon._ins.Open(null,null, param);
        }
        public void OnScpermanentRedTip(System.Object obj)
        {
            SCPermanentRedTip msg = obj as SCPermanentRedTip;
            if (msg == null)
            {
                return;
            }
            Debugger.Log("OnScpermanentRedTip:" + msg.MemberRedDot);
            // Both flags are copied before RefreshMemberRedDot fires, so listeners read current
            // values.
            IsHasMemberRedDot = msg.MemberRedDot;
            HavaRenewRedDot = msg.RenewRedDot;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMemberRedDot");
        }

        public void OnScpermanentRoomScore(System.Object obj)
        {
            SCPermanentRoomScore msg = obj as SCPermanentRoomScore;
            if (msg == null)
            {
                return;
            }
            Debugger.Log("OnScpermanentRoomScore:" + msg.Score);
            // The stored message and the event argument are the same object.
            SCPermanentRoomScore = msg;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshRoomActivity", msg);
        }

        public void SendMuteInfo(int userId, string desc)
        {
            // desc is escaped for the URL; a null desc sends an empty string. The reply is
            // ignored.
            var fetch = string.Format(LE_API_WolfKill.MuteUser, userId, Uri.EscapeDataString(desc ?? string.Empty));
            Selrevio.HttpRequestUtil.AsyncGet(fetch, "", (data) =>
            {
            },false, false);
        }
        #endregion

        #region --- 特权 进入房间CD信息 ---

        public void OnSccdtime(System.Object obj)
        {
            SCCDTime msg = obj as SCCDTime;
            if (msg != null)
            {
                // Stored as given. Other code reads the remaining time through GetEnterCdTime.
                EnterCdTime = msg.CdTime;
                // realtimeSinceStartup keeps advancing while the game is paused or time-scaled, so
                // the remaining time tracks wall time.
                ReceiveCdMsgTime = Time.realtimeSinceStartup;

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("EnterCdTimeChange", msg);

                // A new cooldown message replaces any running countdown rather than adding a
                // second one.
                RemoveCountdownTimer();

                // The timer fires one second before the cooldown ends. For example, CdTime 30
                // clears settleInfoDic and raises EnterCdTimeClear after 29 s.
                countdownTimer = TimerManager.Instance.CreateTimer(TimerType.Normal, false, EnterCdTime - 1,
                 () =>
                 {
                     // The timer removes itself on its first run, so it fires only once.
                     TimerManager.Instance.RemoveTimer(countdownTimer);
                     countdownTimer = null;
                     settleInfoDic.Clear();
                     LE_Single<LE_Event_Mgr>.Get().DispatchEvent("EnterCdTimeClear");
                 });
            }
        }

        public float GetEnterCdTime()
        {
            var curTime = Time.realtimeSinceStartup;
            var passTime = curTime - ReceiveCdMsgTime;
            // Remaining = CdTime - elapsed. For example, 30 received 12 s ago gives 18. The result
            // is not clamped and goes negative after expiry.
            return EnterCdTime - passTime;
        }
        #endregion
        #region MyRegion
        /// <summary>
        /// 是否是豪华房间
        /// </summary>
        /// <returns></returns>
        public bool IsDeluxeRoom()
        {
            return RoomCreateType == RoomCreateType.DeluxeSelfCreateRoom || RoomCreateType == RoomCreateType.PermanentRoom;
        }
        /// <summary>
        /// 是否是线下房
        /// </summary>
        /// <returns></returns>
        public bool IsOfflineRoom()
        {
            return RoomCreateType == RoomCreateType.SelfCreateOfflineRoom || RoomCreateType == RoomCreateType.OfficialOfflineRoom;
        }
        /// <summary>
        /// 是否是房间创建者
        /// </summary>
        /// <returns></returns>
        public bool IsRoomBuilder()
        {
            // Unlike IsRoomCreatorByUid, this needs the snapshot and BossCreateDesk to be
            // non-null.
            return Selrevio.Const.Store.userData.uid == mSnapshotData.BossCreateDesk.OwnerInfo.UserId;
        }

        #endregion

        #region 自动换币
        private void OnScwwdiamondExCoinId(System.Object obj)
        {
            SCWWDiamondExCoinID msg = obj as SCWWDiamondExCoinID;
            if (msg != null)
            {
                // The exchange message is forwarded unchanged to listeners.
                Events.Room.OnAutoCoinsExchange.SafeInvoke(msg);
            }
        }
        private void OnScwwcoinChangeId(System.Object obj)
        {
            Debugger.LogError("OnScwwcoinChangeId");
            SCWWCoinChangeID msg = obj as SCWWCoinChangeID;
            if (msg != null)
            {
                // Any coin change message triggers a wallet refresh. The message fields are not
                // read.
                WkCurrencyMod.Inst.GetWallInfo();
            }
        }

        //0: 用户选择金币计划得金币
        //1: 自动换币，而且当前本人不属于被换币的玩家，所有玩家可见
        //2: 自动换币，玩家属于被换币玩家，玩家弹窗提示至少需要多少钻石/随机，点点币，才能玩游戏
        //3: 不足：换币和点点本都不够，需要充值
        /// <summary>
        /// - 获取钻石兑换金币
        /// - auto_ex_status 自动换币状态：0，非自动换币状态；1：从随机/点点金额总和换钻石，换成金币。
        /// 前提是：玩家游戏金币不足，随机金币，点点金币加起来大于等于1000。
        /// 换多少个钻石，换成多少个金币的数值都由前端传值
        /// </summary>
        /// <param name="shortMoney"></param>
        /// <param name="autoExStatus"></param>
        /// <param name="onComplete"></param>
        public async void GetCoinExchange(ShortMoneyData shortMoney, int autoExStatus, Action onComplete = null)
        {
            // The serialised JSON is placed into the URL by string.Format.
            string exchangeData = JsonConvert.SerializeObject(shortMoney);
            string response = await Selrevio.HttpRequestUtil.POSTAsync(
                string.Format(LE_API_WolfKill.CoinExchange, autoExStatus, exchangeData), string.Empty);

            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            WkSimpleResponse responseObject = JsonConvert.DeserializeObject<WkSimpleResponse>(response);
            if (responseObject == null || responseObject.code != (int)HttpCode.success)
            {
                Debugger.LogError($"RequestCoinExchange code={responseObject?.code}");
                return;
            }
            // onComplete runs only on a success code. Empty or failed replies end with at most a
            // log line.
            onComplete?.Invoke();
        }
        #endregion

        private void OnScGameDestroy(System.Object obj)
        {
            SCGameDestroy msg = obj as SCGameDestroy;
            /*
           RoomId       int32ItemType      配置里的 【房间ID】
           GameId       int32ItemType      官方则游戏Id,豪华房间则配置里的【房间ID】
           Status       int32ItemType      房间状态-3：无人入座0销毁1绑定主播-1超过6小时未开局-2超过3小时无玩家且无新开局，上述是false时会销毁
           DestroyMsg   stringItemType     销毁原因
           InGame       int32               0：未开始游戏 1:已开始游戏 	
     */
            if (msg != null)
            {
                // Destroy messages for other rooms are ignored.
                if (msg.RoomId == RoomID)
                {
                    Debugger.LogError("房间已销毁房间已销毁");
                    string str = "<roommod> 房间已销毁房间已销毁！！";
                    DaDianSystem.DaDian(new { wolf_error = str }, "wolf_error", "wolf_error", "");
                    CommonUIUtils.ShowToast("房间已销毁");
                    // The toast appears before the game stops.
                    WolfKillGame.Instance.StopGame();
                }
            }
        }
        #region 活动

        private void OnScwwshowActivityBtn(System.Object obj)
        {
            SCWWShowActivityBtn msg = obj as SCWWShowActivityBtn;
            if (msg != null)
            {
                // The flag and URL are both stored before the event, so listeners read a matching
                // pair.
                isShowPaiMing = msg.ShowBtn;
                paiMingUrl = msg.Url;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("OnRoomShowPaiMing");
            }
        }

        private void OnScwwputOnDress(System.Object obj)
        {
            Debugger.Log("RefreshDressUp OnScwwputOnDress");
            SCWWPutOnDressID msg = obj as SCWWPutOnDressID;
            if (msg != null)
            {
                Debugger.Log("RefreshDressUp OnScwwputOnDress1:" + msg.SeatInfo.Count);
                List<SeatInfo> seatInfoList = new List<SeatInfo>();
                foreach (var item in msg.SeatInfo)
                {
                    // Only uid, frame, grain and seat are copied; the other fields keep their
                    // defaults.
                    SeatInfo seatInfo = new SeatInfo(); ;
                    seatInfo.UserID = item.UserInfo.UserId;
                    seatInfo.HeadFrame = item.UserInfo.HeadFrame;
                    seatInfo.GrainUrl = item.UserInfo.GrainUrl;
                    seatInfo.SeatID = item.SeatNo;

                    seatInfoList.Add(seatInfo);
                }
                Debugger.Log("RefreshDressUp OnScwwputOnDress1:" + msg.SeatInfo.Count);
                PutDressUp = seatInfoList;
                // The stored list and the event argument are the same object.
                Events.Room.OnSCWWPutOnDressID.SafeInvoke(seatInfoList);
            }
        }

        private void OnGameOver(System.Object O)
        {
            // Ready and mute flags are cleared on the local copy and on every seat, because
            // MySelfSeatInfo may be in no list.
            if (MySelfSeatInfo != null)
            {
                MySelfSeatInfo.IsReady = false;
                MySelfSeatInfo.IsMuted = false;
            }
            // mSeatInfoList must be non-null.
            for (int i = 0; i < mSeatInfoList.Count; i++)
            {
                mSeatInfoList[i].IsReady = false;
                mSeatInfoList[i].IsMuted = false;
            }
        }
        #endregion
        //显示成就按钮
        private void OnScShowAchievementBtn(System.Object obj)
        {
            SCWWUserCjBtn msg = obj as SCWWUserCjBtn;
            if (msg != null)
            {
                // The button state and red dot are stored before Achievement_RefreshTopBtn fires.
                showAchievementBtn = msg.State;
                showAchievementRed = msg.RedDot;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Achievement_RefreshTopBtn");
            }
        }

        #region PlayerInfo

        public void OpenPlayerInfo(PersonalInfo pinfo)
        {
            int uid;
            string requestStr;
            // requestStr is built only for a seated player; it is kept for RefreshPlayerViewInfo.
            // Players known only by uid get an empty string.
            if (pinfo.seatInfo != null)
            {
                uid = pinfo.seatInfo.UserID;

                requestStr = string.Format("&cid={0}&roomId={1}&userId={2}&platform={3}", mSnapshotData.RoomInfo.Cid, mSnapshotData.RoomInfo.RoomId, uid, AppConst.platform);
            }
            else
            {
                uid = pinfo.uid;
                requestStr = string.Empty;
            }
            // A cached profile opens without a request.
            if (playerInfoDic.ContainsKey(uid))
            {
                pinfo.playerInfo = playerInfoDic[uid];
                pinfo.requestStr = requestStr;
                DlgWkPlayerInfo._ins.Open(null, null, pinfo);
            }
            else
            {
                // On a cache miss the profile is fetched. GetPlayerInfo then opens the view itself
                // with an empty requestStr.
                GetPlayerInfo(uid, pinfo);
            }
        }

        public void GetPlayerInfo(int uid, PersonalInfo pinfo, string url = "")
        {
            url = LE_API_WolfKill.GET_PLAYER_INFO;
            // The query reads the snapshot's room info, so a snapshot must exist.
            var fetch = string.Format("&cid={0}&roomId={1}&userId={2}&platform={3}", mSnapshotData.RoomInfo.Cid, mSnapshotData.RoomInfo.RoomId, uid, AppConst.platform);
            var tempStr = url;
            if (string.IsNullOrEmpty(url))
            {
                url = LE_API_WolfKill.GET_PLAYER_INFO;
            }
            Selrevio.HttpRequestUtil.AsyncGet(url, fetch, (json) =>
            {
                Debugger.Log("GetPlayerInfo response:" +json);

                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    if (!string.IsNullOrEmpty(tempStr))
                    {
                        CommonUIUtils.ShowToast("数据获取失败");
                    }
                    else
                    {
                        //这是备用域名,所以错误的话重新请求主域名且不弹窗报错
                        GetPlayerInfo(uid, pinfo, LE_API_WolfKill.GET_PLAYER_INFO_BackUp);
                    }

                    return;
                }
                PlayerRootResponse rootResponse = JsonConvert.DeserializeObject<PlayerRootResponse>(json);
                if (rootResponse != null && rootResponse.code == (int)HttpCode.success)
                {
                    var data = rootResponse.data;
                    // The profile is cached before the view opens, so the next OpenPlayerInfo for
                    // this uid skips the request.
                    SetPlayerInfoDic(uid, data);
                    pinfo.playerInfo = data;
                    pinfo.requestStr = string.Empty;
                    DlgWkPlayerInfo._ins.Open(null, null, pinfo);
                }

            },true, false);
            Debugger.Log("GetPlayerInfo request:" + fetch);
        }

        public void SetPlayerInfoDic(int uid, PlayerDataResponse pdata)
        {
            // Inserts or replaces. The cache lives until ClearData.
            if (playerInfoDic.ContainsKey(uid))
            {
                playerInfoDic[uid] = pdata;
            }
            else
            {
                playerInfoDic.Add(uid, pdata);
            }
        }

        /// <summary>
        /// 刷新玩家基本信息信息
        /// </summary>
        /// <param name="playerUid"></param>
        public void RefreshPlayerViewInfo(int playerUid, string requestStr)
        {
            // requestStr is the query that OpenPlayerInfo saved. The refreshed profile replaces
            // the cached one before the event fires.
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GET_PLAYER_INFO, requestStr, (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                PlayerRootResponse rootResponse = JsonConvert.DeserializeObject<PlayerRootResponse>(json);
                if (rootResponse != null && rootResponse.code == (int)HttpCode.success)
                {
                    SetPlayerInfoDic(playerUid, rootResponse.data);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshPlayerViewInfo", rootResponse.data);
                }

            },true, false);
        }

        /// <summary>
        /// 用是否房主作为依据是不行的, 因为房间属性是可以转让的
        /// </summary>
        /// <param name="userId"></param>
        public bool IsRoomCreatorByUid(int userId)
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            if (mSnapshotData.BossCreateDesk == null)
            {
                return false;
            }

            return userId == mSnapshotData.BossCreateDesk.OwnerInfo.UserId;//房主位置会动态调整,所以写个方法来判断
        }

        public bool IsShowSelfWheatFrame()
        {
            // False without a snapshot or boss desk. Otherwise it returns the desk's CustomDress
            // flag.
            if (mSnapshotData == null || mSnapshotData.BossCreateDesk == null)
            {
                return false;
            }

            return mSnapshotData.BossCreateDesk.CustomDress;
        }

        /// <summary>
        /// 关注/取消关注
        /// </summary>
        public void AddFollowPlayer(int uid)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.AddFollow, uid), "", (response) =>
            {
                // Codes not listed in the switch show nothing.
                PlayerRootResponse responseObject = JsonConvert.DeserializeObject<PlayerRootResponse>(response);
                switch (responseObject.code)
                {
                    case (int)HttpCode.success:
                        CommonUIUtils.ShowToast("关注成功");
                        // The event argument is 1 here and 0 in RemoveFollowPlayer.
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPlayerInfo", 1);
                        break;
                    case (int)HttpCode.invalidArgument:
                        CommonUIUtils.ShowToast(responseObject.message);
                        break;
                    case (int)HttpCode.userNotExist:
                        CommonUIUtils.ShowToast("用户ID不存在");
                        break;
                    case (int)HttpCode.hasNotBeenCompleted:
                        CommonUIUtils.ShowToast("关注失败！完成任意一局游戏后可以关注更多玩家（上限20个）");
                        break;
                    case (int)HttpCode.max20Reached:
                        CommonUIUtils.ShowToast("关注失败！您目前最多关注20个玩家！");
                        break;
                }

            },false, false);
        }

        /// <summary>
        /// Only success is acted on; any other code is silent.
        /// </summary>
        public void RemoveFollowPlayer(int uid)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.RemoveFollow, uid), "", (response) =>
            {
                PlayerRootResponse responseObject = JsonConvert.DeserializeObject<PlayerRootResponse>(response);
                if (responseObject.code == (int)HttpCode.success)
                {
                    CommonUIUtils.ShowToast("取消关注成功");
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshPlayerInfo", 0);
                }
            },false, false);
        }
        #endregion

        #region 进入房间前获取进入权限
        public void GetWKCanJoinRoom(int roomId = 0, int playerType = 0, Action successCallBack = null, Action<string> failCallBack = null)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            // Template order is room id, local uid, then playerType.
            string url = string.Format(LE_API_WolfKill.WKRunGameCheckV2, roomId, Selrevio.Const.Store.userData.uid,playerType);
            if (playerType > 0)
            {
                // When playerType is positive it is also appended as playersType, in addition to
                // its place in the URL template.
                url += string.Format("&playersType={0}", playerType);
            }
            Selrevio.HttpRequestUtil.AsyncGet(url, string.Empty, (json) =>
            {
                CommonUIUtils.HideLoading();
                RootHttpResponse rootResponse = JsonConvert.DeserializeObject<RootHttpResponse>(json);
                if (rootResponse == null || rootResponse.code != (int)HttpCode.success)
                {
                    // failCallBack receives null as its message when the reply does not parse.
                    failCallBack?.Invoke(rootResponse?.message);
                    return;
                }
                // A success reply without data calls neither callback.
                if (rootResponse.data == null)
                {
                    return;
                }
                WkJoinV2Data dataInfo = JsonConvert.DeserializeObject<WkJoinV2Data>(rootResponse.data.ToString());
                switch (dataInfo.canJoin)
                {
                    case (int)GameCheckCanJoinDealType.canJoin:
                        successCallBack?.Invoke();
                        break;
                    case (int)GameCheckCanJoinDealType.wkAnswerType:
                        // The quiz opens with both arguments 0; neither callback runs.
                        WkAnswerMod.Inst.PopAnswerUI(0, 0);
                        break;
                    default:
                        failCallBack?.Invoke(dataInfo.message);
                        break;
                }
            },false, false);
        }
        /// <summary>
        /// 野狼奢华版进入游戏
        /// </summary>
        /// <param name="p_roomId">房间id</param>
        /// <param name="pcid">云间房id</param>
        public void SelrevioEnterLuxuryRoom(int p_roomId, int pcid)
        {
            // The old luxury module state is cleared before the params are rewritten.
            LuxuryGameMod.Inst.ClearRoomMod();
            AppConst._gameParamInfo["gameid"] = 90001;//野狼奢华版gameId
            AppConst._gameParamInfo["roomId"] = p_roomId;//房间id
            AppConst._gameParamInfo["pcid"] = pcid;//云间房id
            //判断奢华版
            if (AppConst.IsImport == false && (int)AppConst._gameParamInfo["gameid"] == 90001)
            {
                WolfKillGame.Instance.IsLuxury = true;
                //奢华房间进入房间
                if ((int)AppConst._gameParamInfo["roomId"] > 0)
                {
                    WolfKillGame.Instance.IsLuxuryEnterRoom = true;
                }
                else//匹配进入
                {
                    WolfKillGame.Instance.IsLuxuryEnterRoom = false;
                }
            }

            // InitLuxuryMod runs whether or not the luxury flags were set above.
            LuxuryGameMod.Inst.InitLuxuryMod(0, 0);
        }
        //返回值1可以加入，
        //返回值2只能观战，
        //返回值0不可加入。
        public void GetWKCanJoin(string gameArea = "", int roomId = 0, int cid = 0, int playersType = 1, Action successCallBack = null, bool isMidPageRequest = false, int gameType = 1/*1 野狼杀 2 保卫萝卜 3 比划申吉 90001 野狼奢华版*/)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            Debugger.Log("GetWKCanJoin1:" + gameArea);
            // Template order is cid, room id, game type, game area, then players type.
            string url1 = string.Format(LE_API_WolfKill.WKRunGameCheck, cid, roomId, gameType, gameArea, playersType);
            Selrevio.HttpRequestUtil.AsyncGet(url1, string.Empty, (json) =>
            {
                Debugger.Log("GetWKCanJoin2:" + json);
                CommonUIUtils.HideLoading();
                RunGameCheck rootResponse = JsonConvert.DeserializeObject<RunGameCheck>(json);
                // This API reports status in error, not code. Any failure shows one fixed toast.
                if (rootResponse == null || rootResponse.error != (int)HttpCode.success)
                {
                    CommonUIUtils.ShowToast("暂不能进入游戏");
                    return;
                }
                if (rootResponse.data == null)
                {
                    return;
                }
                RunGameCheckData dataInfo = rootResponse.data;
                switch (dataInfo.canJoin)
                {
                    case (int)GameCheckCanJoinDealType.canJoin:
                        if (gameType == 90001)//野狼奢华版
                        {
                            // The luxury path hands fid and pcid to SelrevioEnterLuxuryRoom and
                            // skips the connect below.
                            SelrevioEnterLuxuryRoom(dataInfo.fid, dataInfo.pcid);
                            return;
                        }
                        CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
                        // With a game area given, the server's game area is stored. Without one,
                        // the returned fid is stored as the room id. NetMod then connects with
                        // these values.
                        if (!string.IsNullOrEmpty(gameArea))
                        {
                            AppConst._gameParamInfo["gameArea"] = dataInfo.gameArea;
                        }
                        else
                        {
                            AppConst._gameParamInfo["roomId"] = dataInfo.fid;
                        }
                        // The connect runs before successCallBack, so the callback cannot change
                        // the values used.
                        NetMod.Inst.ConnectGame();
                        successCallBack?.Invoke();
                        break;
                    case (int)GameCheckCanJoinDealType.cannotJoin:
                        if (!string.IsNullOrEmpty(rootResponse.error_msg))
                        {
                            CommonUIUtils.ShowToast(rootResponse.error_msg);
                        }
                        else
                        {
                            CommonUIUtils.ShowToast("该游戏桌暂无法加入");
                        }
                        break;
                    case (int)GameCheckCanJoinDealType.cannotPlaying:
                        // A mid-page request skips the dialog and only runs the callback, without
                        // setting roomId or connecting here.
                        if (!isMidPageRequest)
                        {
                            CommonUIUtils.ShowDialogCommon(10190031/*"您正在游戏中。或者点击<color=#ffff00>取消</color>可以查看当前游戏，是否加入游戏？"*/, 10180002, 10180001, () =>
                            {
                                CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
                                AppConst._gameParamInfo["roomId"] = dataInfo.fid;
                                NetMod.Inst.ConnectGame();
                                successCallBack?.Invoke();
                            }, null);
                        }
                        else
                        {
                            successCallBack?.Invoke();
                        }

                        break;
                    case (int)GameCheckCanJoinDealType.wkAnswerType://精英房 需要弹出答题界面
                        // The twelve-player room type opens the twelve-player quiz; every other
                        // type opens the nine-player one.
                        WkAnswerMod.Inst.PopAnswerUI(dataInfo.playersType == (int)WKRoomType.Play12 ? (int)WKPlayType.Play12 : (int)WKPlayType.Play9,dataInfo.playersType);
                        break;
                }

            },false, false);
        }

        #region 进入房间前获取进入权限
        public void CanEnterWkRoom(int playerNum, Action callBack = null, Action failCallback = null)
        {
            CommonUIUtils.ShowLoading(15f,10180006/*"连接中..."*/);
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.CanEnterWkRoom, string.Empty, (json) =>
            {
                Debugger.Log("CanEnterWkRoom:" + json);
                CommonUIUtils.HideLoading();
                RootHttpResponse rootResponse = JsonConvert.DeserializeObject<RootHttpResponse>(json);
                if (rootResponse == null || rootResponse.code != (int)HttpCode.success)
                {
                    CommonUIUtils.ShowToast("暂不能进入游戏");
                    failCallback?.Invoke();
                    return;
                }
                // On success rootResponse.data must be set. It is turned back into JSON and parsed
                // as a HomeItem list.
                var data = JsonConvert.DeserializeObject<List<HomeItem>>(rootResponse.data.ToString());
                // The entry whose roomPlayers equals playerNum is used. No match, or no playLimit
                // on it, counts as a failure.
                HomeItem dataInfo = data?.Find((HomeItem a) => a.roomPlayers == playerNum);
                if (dataInfo?.playLimit == null)
                {
                    CommonUIUtils.ShowToast("暂不能进入游戏");
                    failCallback?.Invoke();
                    return;
                }
                HomeItemPlayLimit limitInfo = dataInfo.playLimit;
                switch (limitInfo.canPlay)
                {
                    case (int)GameCheckCanJoinDealType.canJoin:
                        callBack?.Invoke();
                        break;
                    case (int)GameCheckCanJoinDealType.wkAnswerType://精英房 需要弹出答题界面
                        // The quiz opens with the matched entry's player count and room type; no
                        // callback runs.
                        WkAnswerMod.Inst.PopAnswerUI(dataInfo.roomPlayers, dataInfo.roomType);
                        break;
                    default:
                        CommonUIUtils.ShowToast(limitInfo.lockToast);
                        failCallback?.Invoke();
                        break;
                }
            },false, false);
        }
        #endregion
        #endregion

        #region OnScwwsitDownRet
        public void OnSCWWSitDownRet(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCWWSitDownRet msg = obj as SCWWSitDownRet;
            var message = msg.Params;
            if (message != null && message.Count > 0)
            {
                for (int i = 0; i < msg.Params.Count; i++)
                {
                    // Only the first failing "result" entry is shown.
                    if (msg.Params[i].FuncName == "result")
                    {
                        if (msg.Params[i].Code != 0)
                        {
                            // Value holds the text shown to the user.
                            CommonUIUtils.ShowToast(msg.Params[i].Value);
                            return;
                        }
                    }

                }
            }
        }
        #endregion

        #region OnSctwonlineId
        public void OnSctwonlineId(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCTWOnlineID msg = obj as SCTWOnlineID;
            if (msg != null)
            {
                PBBaseSeatInfo baseSeatInfo = msg.BaseSeatInfo;

                SeatInfo seatInfo = null;
                bool isOnline = msg.Online;
                if (MySelfSeatInfo != null && baseSeatInfo.UserId == MySelfSeatInfo.UserID)
                {
                    // The local copy is updated on its own, as in the ready handlers.
                    MySelfSeatInfo.Online = msg.Online;
                }
                // mSeatInfoList must be non-null here.
                for (int i = 0; i < mSeatInfoList.Count; i++)
                {
                    if (mSeatInfoList[i].SeatID == baseSeatInfo.SeatNo)
                    {
                        mSeatInfoList[i].Online = msg.Online;
                        seatInfo = mSeatInfoList[i];
                        break;
                    }
                }
                // OnRoomOnline receives null when the seat number matched nothing.
                Events.Room.OnRoomOnline.SafeInvoke(baseSeatInfo.SeatNo, seatInfo);
            }
        }
        #endregion

        #region OnSCWWBossInfoId
        public void OnSCWWBossInfoId(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCWWBossInfoID msg = obj as SCWWBossInfoID;
            if (msg != null && msg.BossInfo != null)
            {
                // The protobuf fields are copied into a plain BossInfoWK, which is cached and
                // passed to listeners.
                BossInfoWK bossInfo = new BossInfoWK();
                var bossInfoData = msg.BossInfo;
                bossInfo.showMessage = bossInfoData.ShowMessage;
                bossInfo.gameNum = bossInfoData.GameNum;
                bossInfo.activeNum = bossInfoData.ActiveNum;
                bossInfo.isComplete = bossInfoData.IsComplete;
                bossInfo.isTempCaptain = bossInfoData.IsTempCaptain;
                lastBossInfoWK = bossInfo;
                Events.Room.OnRoomBossInfo.SafeInvoke(bossInfo);
            }
        }
        #endregion

        #region OnSCRankLevelUp
        private void OnSCRankLevelUp(System.Object obj)
        {
            SCRankLevelUp msg = obj as SCRankLevelUp;
            if (msg == null)
            {
                return;
            }
            Debugger.Log("OnSCRankLevelUp userId:" + msg.UserId + "  rank:" + msg.CurRankInfo.Name);
            if (mSeatInfoList == null)
            {
                return;
            }
            var seat = GetSeatInfoByUid(msg.UserId);
            // Only the grading text changes, and no event is raised for it.
            seat.Grading = msg.CurRankInfo.Name;
        }
        #endregion
        #region OnScwwroomInfoChange

        private void OnScwwroomInfoChange(System.Object obj)
        {
            SCWWRoomInfoChange msg = obj as SCWWRoomInfoChange;
            if (msg == null)
            {
                return;
            }
            // This updates the same room fields as SetRoomBaseInfo, but does not rebuild seats,
            // scene or coin info. mSnapshotData must be non-null.
            mSnapshotData.RoomInfo = msg.RoomInfo;
            DaDianSystem.DaDian(new { OnScwwroomInfoChange = msg.RoomInfo.RoomId }, "wolf_game", "wolf_game", "");
            RoomID = msg.RoomInfo.RoomId;

            AppConst._gameParamInfo["typeId"] = msg.RoomInfo.TypeId; //为0 时无此类型
            AppConst._gameParamInfo["chanelName"] = msg.RoomInfo.ChannelName;
            WolfKillGame.msCid = msg.RoomInfo.Cid;//需要修改成带回的cid值
            // The board id changes here without rebuilding the seat list, so the list keeps the
            // size of the previous board.
            RoomTableBoardId = msg.RoomInfo.GameType; //桌子类型 此阶段为0 
            RoomCreateType = (RoomCreateType)msg.RoomInfo.RoomCreateType;
        }
        #region 探测文案
        /// <summary>
        /// 探测文案
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns>探测文案Id</returns>
        public int CheckRoomDesc(int roleId)
        {
            // A role-wide description id above 0 wins. Otherwise the id for the current board size
            // is used, and 0 is returned when the role is not configured.
            ConfTableRoleBase conf = ConfTableRoleBase.Get(roleId);
            if (conf == null)
            {
                // 失败了
                return 0;
            }
            if (conf.roleSkillDes > 0)
            {
                // 说明有配置，直接给
                return conf.roleSkillDes;
            }
            // The board id must have a config, or this lookup throws.
            switch (ConfTableBoardBase.Get(RoomTableBoardId).number)
            {
                case (int)RoomTypeNum.FourType:
                    {
                        return conf.roleSkillDes4;
                    }
                case (int)RoomTypeNum.SixType:
                    {
                        return conf.roleSkillDes6;
                    }
                case (int)RoomTypeNum.NineType:
                    {
                        return conf.roleSkillDes9;
                    }
                case (int)RoomTypeNum.TenType:
                    {
                        return conf.roleSkillDes10;
                    }
                case (int)RoomTypeNum.TwleveType:
                    {
                        return conf.roleSkillDes12;
                    }
                default:
                    {
                        return conf.roleSkillDes;
                    }
            }
        }
        #endregion

        #region //确认座位是否在左侧
        /// <summary>
        /// Seats below the limit are on the left. On a 9-seat board seats 1–6 are left and 7–9
        /// right; on 4 seats only 1–2; on 6 seats 1–3. Unknown board sizes report every seat as
        /// left.
        /// </summary>
        public bool CheckSeatIDIsLeft(int seatId)
        {
            switch (ConfTableBoardBase.Get(RoomTableBoardId).number)
            {
                case (int)RoomTypeNum.FourType:
                    {
                        return seatId < 3;
                    }
                case (int)RoomTypeNum.SixType:
                    {
                        return seatId < 4;
                    }
                case (int)RoomTypeNum.NineType:
                    {
                        return seatId < 7;
                    }
                case (int)RoomTypeNum.TenType:
                    {
                        return seatId < 7;
                    }
                case (int)RoomTypeNum.TwleveType:
                    {
                        return seatId < 7;
                    }
                default:
                    {
                        return true;
                    }
            }
        }
        #endregion
        /// <summary>
        /// The string payload is not read; every table-exit message stops the game.
        /// </summary>
        public void OnGameExit(string response)
        {
            //桌子界面退出
            WolfKillGame.Instance.StopGame();
        }

        public void OnSCSnapshotData(System.Object obj)
        {
            //记分牌数据
            if (WolfKillGame.Instance.IsLuxury)
            {
                // In the luxury version every scoreboard snapshot goes to LuxuryGameMod, and this
                // module's state is not touched.
                LuxuryGameMod.Inst.OnSCSnapshotData(obj);
                return;
            }
            Debugger.LogError("OnSCSnapshotData");
            // The state switches to GAME before the table board and speech modules receive the
            // snapshot.
            GameState.EnterState(EWKStates.GAME);
            TableBoardMod.Inst.OnSCSnapshotData(obj);
            XunfeiMod.Inst.OnSCSnapshotData(obj);
        }
        #endregion

        #region 玩家标记
        /// <summary>
        /// 0 1,2,3,4 狼
        /// 8 公 民
        /// 11 女魔法
        /// 12 神
        /// 13 第三方
        /// 14 平民可变 玩家可以选择 平民 或者 神 视为平民
        /// 神分为 预言家 守卫 白夜 猎人 独子 银狼
        /// </summary>
        /// <param name="_markId"></param>
        /// 自定义标签
        /// <param name="_tagId"></param>
        ///  客户端关闭弹窗即保存
        //  0 1 2 3  分别代表 土豆 自己号码 小黄人 叉子
        /// <param name="_isRecord"></param>
        //       false 为删除
        //记录 玩家身份点击记号
        public void SavePlayerMarkStatusTag(int _seatId,int _tagId , bool _isRecord =true)
        {
            //记录 玩家点击记号
            List<MarkInfo> markInfoList = GetPlayerStatusMarkTag();
            // Recording adds or replaces the seat's tag, and deleting removes the first entry for
            // the seat. The whole list is written back after either path.
            if (_isRecord)
            {
                if (markInfoList == null)
                {
                    markInfoList = new List<MarkInfo>();
                }
                MarkInfo tempMarkInfo = new MarkInfo();
                bool IsEncode = false;
                for (int i = 0; i < markInfoList.Count; i++)
                {
                    // One tag is kept per seat. Recording a seat that already has a tag replaces
                    // it.
                    if (markInfoList[i].seatId == _seatId)
                    {
                        markInfoList[i].tagId = _tagId;
                        IsEncode = true;
                        break;
                    }
                }
                if (!IsEncode)
                {
                    tempMarkInfo.seatId = _seatId;
                    tempMarkInfo.tagId = _tagId;
                    markInfoList.Add(tempMarkInfo);
                }
            }
            else
            {
                if (markInfoList != null)
                {
                    for (int i = 0; i < markInfoList.Count; i++)
                    {
                        if (markInfoList[i].seatId == _seatId)
                        {
                            markInfoList.Remove(markInfoList[i]);
                            break;
                        }
                    }
                }
            }
            string json = JsonUtility.ToJson(new Serialization<MarkInfo>(markInfoList));
            // Tags persist in PlayerPrefs across sessions until ClearPlayerMarkTag deletes both
            // keys.
            PlayerPrefs.SetString(this.playerInfo_markStatusTags, json);
        }
        /// <summary>
        /// 记录玩家身份标签点击记录
        /// </summary>
        /// <param name="markId"></param>
        /// <param name="IsRecord"></param>
        public void SavePlayerMarkTag(int _seatId, int _tagId, bool _isRecord = true)
        {
            // Same logic as SavePlayerMarkStatusTag, stored under the identity-tag key.
            List<MarkInfo> markInfoList = GetPlayerMarkTag();
            if (_isRecord)
            {
                if (markInfoList == null)
                {
                    markInfoList = new List<MarkInfo>();
                }
                MarkInfo tempMarkInfo = new MarkInfo();
                bool IsEncode = false;
                for (int i = 0; i < markInfoList.Count; i++)
                {
                    if (markInfoList[i].seatId == _seatId)
                    {
                        markInfoList[i].tagId = _tagId;
                        IsEncode = true;
                        break;
                    }
                }
                if(!IsEncode)
                {
                    tempMarkInfo.seatId = _seatId;
                    tempMarkInfo.tagId = _tagId;
                    markInfoList.Add(tempMarkInfo);
                }
            }
            else
            {
                if (markInfoList != null)
                {
                    for (int i = 0; i < markInfoList.Count; i++)
                    {
                        if (markInfoList[i].seatId == _seatId)
                        {
                            markInfoList.Remove(markInfoList[i]);
                            break;
                        }
                    }
                }
            }

            string json = JsonUtility.ToJson(new Serialization<MarkInfo>(markInfoList));
            PlayerPrefs.SetString(playerInfo_markTags, json);
        }
        /// <summary>
        /// 获取玩家身份标签点击记录
        /// </summary>
        /// <returns></returns>
        public List<MarkInfo> GetPlayerMarkTag()
        {
            string json = PlayerPrefs.GetString(this.playerInfo_markTags);
            // Returns null, not an empty list, when nothing is stored.
            if (!String.IsNullOrWhiteSpace(json))
            {
                // The list is wrapped because JsonUtility cannot serialise a bare list at the top
                // level.
                var markInfoList = JsonUtility.FromJson<Serialization<MarkInfo>>(json);
                return markInfoList.ToList();
            }
            return null;
        }
        //获取玩家点击状态标签记录
        public List<MarkInfo> GetPlayerStatusMarkTag()
        {
            string json = PlayerPrefs.GetString(this.playerInfo_markStatusTags);
            if (!String.IsNullOrWhiteSpace(json))
            {
                var markInfoList = JsonUtility.FromJson<Serialization<MarkInfo>>(json);
                return markInfoList.ToList();
            }
            return null;
        }
        /// <summary>
        /// 清楚玩家身份标签点击记录
        /// </summary>
        public void ClearPlayerMarkTag()
        {
            PlayerPrefs.DeleteKey(this.playerInfo_markTags);
            PlayerPrefs.DeleteKey(this.playerInfo_markStatusTags);
        }
        #endregion

        #region 野狼新添加
        /// <summary>
        /// 获取玩家信息
        /// </summary>
        public void GetPlayerInfo()
        {
            // On failure the same event fires with null, so listeners must accept a null payload.
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetPlayerMidUserInfo, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                PlayerMidRootResponse rootResponse = JsonConvert.DeserializeObject<PlayerMidRootResponse>(json);
                if (rootResponse != null && rootResponse.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMidPlayerInfo", rootResponse.data);
                    
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMidPlayerInfo", null);
                }

            },true, false);
        }
        /// <summary>
        /// 请求主页信息和按钮信息
        /// </summary>
        public void GetMidPageInfo()
        {
            // Success raises two events. Failure raises only the player-info event, with null.
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.GetPlayerMidHomeInfo, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                PlayerMidRoot rootResponse = JsonConvert.DeserializeObject<PlayerMidRoot>(json);
                if (rootResponse != null && rootResponse.code == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMidPlayerInfo", rootResponse.data.homeUser);
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMidButtons", rootResponse.data.buttons);
                }
                else
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshMidPlayerInfo", null);
                }

            },true, false);
        }

        /// <summary>
        /// 拿服务器时间戳来算倒计时
        /// </summary>
        /// <returns></returns>
        public (GmTimer,float) CreateTimerByTimeStampUseServerTime(bool loop,long tms,Action f)
        {
            // tms is in milliseconds and the interval in seconds. tms = ServerTime + 2500 gives
            // 2.5. A timestamp in the past gives a negative interval.
            float intervalTime = (tms - TimerManager.ServerTime) / 1000f;

            // The tuple also carries the interval in seconds, the same value the timer was created
            // with.
            return (TimerManager.Instance.CreateTimer(TimerType.Normal, loop, intervalTime, f),intervalTime);
        }

        //邀请好友列表
        /// <summary>
        /// 获取队长邀请的列表
        /// </summary>
        public void GetLeaderInviteFriendList()
        {
            int fromInfo = 3;//游戏中
            int inviteType = 2;//队长邀请
            // Template order is room id, cid, fromInfo, then inviteType.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetLeaderInviteFriendList, RoomID, mSnapshotData.RoomInfo.Cid, fromInfo, inviteType), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKRoomLeaderInviteListResponse rootResponse = JsonConvert.DeserializeObject<WKRoomLeaderInviteListResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetLeaderFriendList", rootResponse.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },true, false);
        }
        /// <summary>
        /// 获取普通用户邀请的列表
        /// </summary>
        public void GetInviteFriendList()
        {
            // Success dispatches the list; failure toasts the server's error text.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.InviteFriendList, RoomID), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKRoomInviteResponse rootResponse = JsonConvert.DeserializeObject<WKRoomInviteResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GetNormalFriendList", rootResponse.data);
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },true, false);
        }
        /// <summary>
        /// 房主发送邀请
        /// </summary>
        public void LeaderSendInvite(int uid)
        {
            int fromInfo = 3;//游戏中
            int inviteType = 2;//队长邀请
            // The template gets a fixed 2 first, then room id, cid, the invited uid and fromInfo.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SendLeaderInvite,2,
                RoomID, mSnapshotData.RoomInfo.Cid, uid, fromInfo), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKCommonRootResponse rootResponse = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    CommonUIUtils.ShowToast("邀请发送成功");
                }
            },true, false);
        }
        /// <summary>
        /// 房主发送邀请
        /// </summary>
        public void SendInviteIM(int uid)
        {
            // Only success shows a toast; failure is silent, unlike SendInviteChat.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SendInviteIm, RoomID, mSnapshotData.RoomInfo.Cid, uid), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKCommonRootResponse rootResponse = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    CommonUIUtils.ShowToast("邀请发送成功");
                }
            },true, false);
        }
        /// <summary>
        /// IM大厅邀请
        /// </summary>
        public void SendInviteChat()
        {
            // Template order here is cid first, then room id.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SendInviteChat, mSnapshotData.RoomInfo.Cid, RoomID), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKCommonRootResponse rootResponse = JsonConvert.DeserializeObject<WKCommonRootResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    CommonUIUtils.ShowToast("大厅邀请发送成功");
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },true, false);
        }

        public void SendInviteWX()
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.SendInviteWX, RoomID), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WXShareResponse rootResponse = JsonConvert.DeserializeObject<WXShareResponse>(json);
                if (rootResponse != null && rootResponse.error == 0)
                {
                    var data = rootResponse.data;
                    // The reply's title, url, content and picture go unchanged to the native share
                    // call.
                    RALBETOR.ShareWithWX(data.title, data.wxurl, data.content, data.pic);
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.error_msg);
                }

            },true, false);
        }

        public void SetOnlineStatus(int status)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.UpdateOnlineStatus, RoomID, status), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                WKCommonResponse rootResponse = JsonConvert.DeserializeObject<WKCommonResponse>(json);
                // curOnlineStatus changes only after the server accepts the new status.
                if (rootResponse != null && rootResponse.code == 0)
                {
                    Debugger.LogError("==========SetOnlineStatus============="+curOnlineStatus);
                    curOnlineStatus = status; 
                }
                else
                {
                    CommonUIUtils.ShowToast(rootResponse.message);
                    // A refused switch to offline makes the QR code view refresh its switch.
                    if (status == (int)WKOnlineOrder.offline)
                    {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("Refresh_QR_Code_Switch", (int)WK_QRCodeViewType.Config);
                    }
                }

            },true, false);
        }
        #endregion

        #region 豪华房间续费

        public async void GetRenewInfo()
        {
            var url = string.Format(LE_API_WolfKill.RenewInfo, RoomID);
            Debugger.Log("GetRenewInfo request:" + url);
            CommonUIUtils.ShowLoading(10000 / 1000f,10180006/*"连接中..."*/);

            // AsyncGet2 is awaited; both the wait dialog and the loading view close after it.
            string response = await HttpUtil.AsyncGet2(url, string.Empty);

            DlgWkWait._ins.Close();
            CommonUIUtils.HideLoading();
            DaDianSystem.DaDian(new { GetRenewInfo = response }, "wolf_game", "wolf_game", "");
            Debugger.Log("GetRenewInfo response:" + response);
            // Success opens the renew dialog with the reply's data; any other parsed reply toasts
            // its message.
            RenewInfoResponse responseObject = JsonConvert.DeserializeObject<RenewInfoResponse>(response);
            if (responseObject != null && responseObject.code == (int)HttpCode.success)
            {
                DlgWKDeluxeRoomRenew._ins.Open(null, null, responseObject.data);
            }
            else if (responseObject != null)
            {
                CommonUIUtils.ShowToast(responseObject.message);
            }
        }
        public async void Renew()
        {
            var url = string.Format(LE_API_WolfKill.Renew, RoomID);
            Debugger.Log("Renew request:" + url);
            CommonUIUtils.ShowLoading(10000 / 1000f,10180006/*"连接中..."*/);

            string response = await HttpUtil.AsyncGet2(url, string.Empty);
            CommonUIUtils.HideLoading();
            Debugger.Log("Renew response:" + response);
            RenewInfoResponse responseObject = JsonConvert.DeserializeObject<RenewInfoResponse>(response);
            // The server's message is shown for any parsed reply, success or not.
            if (responseObject != null)
            {
                CommonUIUtils.ShowToast(responseObject.message);
            }
        }
        #endregion

        #region 钻石换币
        public async void DiamondExCoin(int autoExStatus, string exchangeData)
        {
            // exchangeData goes into the URL template as given.
            var url = string.Format(LE_API_WolfKill.DiamondExCoin, autoExStatus, exchangeData);
            Debug.Log("DiamondExCoin request:" + url);
            CommonUIUtils.ShowLoading(10000 / 1000f,10180006/*"连接中..."*/);

            string response = await Selrevio.HttpRequestUtil.POSTAsync(url, "");
            CommonUIUtils.HideLoading();
            if (string.IsNullOrEmpty(response))
            {
                return;
            }
            Debug.Log("DiamondExCoin response:" + response);
            ContributionResponse responseObject = JsonConvert.DeserializeObject<ContributionResponse>(response);
            if (responseObject != null && responseObject.code == (int)HttpCode.success)
            {
                // Only success raises UI_CoinInsufficientTipConfirm. Other parsed replies toast
                // their message.
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CoinInsufficientTipConfirm");
            }
            else if (responseObject != null)
            {
                CommonUIUtils.ShowToast(responseObject.message);
            }
        }
        #endregion

        #region 获取当前赛季信息
        public void GetSeasonInfo(Action<SeasonInfoData> callback)
        {
            var url = string.Format(LE_API_WolfKill.GetSeasonInfo);
            GetUrl(url, "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }
                SeasonInfoResponse responseObject = JsonConvert.DeserializeObject<SeasonInfoResponse>(json);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    // On failure the callback receives null before the toast.
                    callback?.Invoke(responseObject.data);
                }
                else
                {
                    callback?.Invoke(null);
                    CommonUIUtils.ShowToast(responseObject.message);
                }

            });
        }
        #endregion

        #region 获取用户游戏当前城市/军衔信息
        public void GetUserGameInfo(Action<UserGameInfoData> callback)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetUserGameInfo), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                UserGameInfoResponse responseObject = JsonConvert.DeserializeObject<UserGameInfoResponse>(json);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    // Same pattern as GetSeasonInfo: the data on success, null and a toast
                    // otherwise.
                    callback?.Invoke(responseObject.data);
                }
                else
                {
                    callback?.Invoke(null);
                    CommonUIUtils.ShowToast(responseObject.message);
                }

            }, true);
        }
        #endregion

        #region 赛季排行榜
        public void GetSeasonRank(int rankId, Action<RankData> callback)
        {
            // rankId is appended to the endpoint as a query parameter.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format("{0}?rankId={1}", LE_API_WolfKill.SeasonRank, rankId), "", (json) =>
            {
                if (string.IsNullOrEmpty(json))
                {
                    //web返回空的话, 不处理
                    return;
                }
                SeasonRankResponse responseObject = JsonConvert.DeserializeObject<SeasonRankResponse>(json);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    callback?.Invoke(responseObject.data);
                }
                else
                {
                    callback?.Invoke(null);
                    CommonUIUtils.ShowToast(responseObject.message);
                }

            }, true);
        }
        #endregion

        #region 获取玩家基础信息(goapi)
        public void SetPlayerInfoCache(int _uid, Action<string> callback)
        {
            // A cached uid is answered at once, with no request.
            if (cachePlayerInfo.ContainsKey(_uid))
            {
                callback.Invoke(cachePlayerInfo[_uid]);
                return;
            }
            // Two overlapping requests for the same uid both store their result, and the later
            // reply wins.
            Selrevio.HttpRequestUtil.AsyncGet($"{LE_COMMON_API.getPlayerDataUrl}?toUserId={_uid}", (str) =>
            {
                // The response string is cached as returned, without checking it, until ClearData
                // empties the cache.
                if (!cachePlayerInfo.ContainsKey(_uid))
                {
                    cachePlayerInfo.Add(_uid, str);
                }
                else
                {
                    cachePlayerInfo[_uid] = str;
                }
                callback.Invoke(str);
            });
        }
        #endregion

        #region 随机场景
        private ConfTableScene GetRandomSceneElement(int[] array, out int sceneId)
        {
            // An empty array yields scene 40. Otherwise at least one id in the array must exist in
            // the scene table, or the loop never ends.
            if(array.Length == 0)
            {
                sceneId = 40;
                return ConfTableScene.Get(40);
            }

            ConfTableScene scene;
            do
            {
                // Random.Range with int bounds excludes the upper bound, so index always falls
                // inside the array.
                int index = UnityEngine.Random.Range(0, array.Length);
                sceneId = array[index];
                scene = ConfTableScene.Get(sceneId);
            }
            while (scene == null);

            return scene;
        }
        #endregion
        #region 房间发送准备和取消准备
        public void SendReadyReq()
        {
            // Ready and unready go out over the socket. The server's Scready and ScunReady
            // messages then update the seat list.
            CSReady acDataport = new CSReady();
            acDataport.RoomNum = RoomMod.Inst.RoomID.ToString();
            acDataport.GameType = 1;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.Csready, acDataport.ToByteArray());
        }

        public void GetSelectRoomExtend(Action<SelectRoomExtendInfo> callback)
        {
            var url = string.Format(LE_API_WolfKill.SelectRoomExtend, RoomID);
            Debugger.Log("GetSelectRoomExtend request:" + url);
            // callback is invoked only on success, and must be non-null then.
            Selrevio.HttpRequestUtil.AsyncGet(url, "", (data) =>
            {
                SelectRoomExtendResponse responseObject = JsonConvert.DeserializeObject<SelectRoomExtendResponse>(data);
                if (responseObject != null && responseObject.code == (int)HttpCode.success)
                {
                    callback.Invoke(responseObject.data);
                }
            }, false, false
           );
        }

        public void SendUnReadyReq()
        {
            CSUnReady acDataport = new CSUnReady();
            acDataport.RoomNum = RoomID.ToString();
            acDataport.GameType = 1;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CsunReady, acDataport.ToByteArray());
        }
        #endregion

        #region 发布悬赏
        public void PublishRoomReward(int roomId, int pushTeacher, int rewards, int rewardRound, int speedUpMate)
        {
            // Template order is room id, teacher push flag, rewards, rounds, then speed-up.
            var url = string.Format(LE_API_WolfKill.PublishRewards, roomId, pushTeacher, rewards, rewardRound, speedUpMate);
            Selrevio.HttpRequestUtil.AsyncGet(url, "", (response) => {
                Debugger.Log("PublishRoomReward response:" + response);
                WKCommonResponse responseObject = JsonConvert.DeserializeObject<WKCommonResponse>(response);
                if (responseObject == null)
                {
                    return;
                }
                switch (responseObject.code)
                {
                    case (int)HttpCode.success:
                        // A successful publish also refreshes the wallet, as
                        // ContributionToDeluxeRoom does.
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PublishRewardSuccess", responseObject.data);
                        WkCurrencyMod.Inst.GetWallInfo();
                        break;
                    case (int)HttpCode.invalidArgument:
                        CommonUIUtils.ShowToast(responseObject.message);
                        break;
                    case (int)HttpCode.invalidDiamond:
                        DlgWKIosRecharge._ins.Open(null, null, null);
                        break;
                    case (int)HttpCode.invalidCoin:
                        var responseObject2 = JsonConvert.DeserializeObject<ExchangeCoinResponse>(response);
                        if (responseObject2 != null)
                        {
                            DlgDeluxeUpgradeConform._ins.Open(null,null, responseObject2.data);
                        }
                        break;
                    default:
                        CommonUIUtils.ShowToast(responseObject.message);
                        break;
                }
            },false, false
           );
        }
        #endregion

        #region OnScwwbossCreateDeskReward

        private void OnScwwbossCreateDeskReward(System.Object obj)
        {
            SCWWBossCreateDeskReward msg = obj as SCWWBossCreateDeskReward;
            if (msg == null)
            {
                return;
            }
            Debugger.Log(string.Format("OnScwwbossCreateDeskReward userId:{0} userName: {1}", msg.RewardInfo.UserId, msg.RewardInfo.UserName));
            // The flag is set before the message is stored; CheckShowOfferRewardReceive opens the
            // dialog later.
            isShowOfferRewardReceive = true;
            ScwwBossCreateDeskReward = msg;
        }

        public void CheckShowOfferRewardReceive()
        {
            // The stored reward is shown at most once; the flag is cleared before the dialog
            // opens.
            if (isShowOfferRewardReceive)
            {
                isShowOfferRewardReceive = false;
                DlgDeluxeOfferRewardReceive._ins.Open(null, null, ScwwBossCreateDeskReward);
            }
        }
        #endregion

        #region OnScwwbossCreateDeskId

        private void OnScwwbossCreateDeskId(System.Object obj)
        {
            SCWWBossCreateDeskID msg = obj as SCWWBossCreateDeskID;
            if (msg == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(msg.DestroyDesc))
            {
                Debugger.Log("OnScwwbossCreateDeskId msg.DestroyDesc:" + msg.DestroyDesc);
            }

            // A nonzero reward uid marks the desk as funded. This needs a snapshot whose
            // BossCreateDesk is set.
            SnapshotData.BossCreateDesk.IsPushMoney = msg.RewardInfo.UserId != 0;
            SnapshotData.BossCreateDesk.RewardInfo = msg.RewardInfo;

            // The event carries the same reward info now stored on the snapshot.
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("BossCreateDeskIDSuccess", msg.RewardInfo);
        }

        private void OnScwwbossCreateDeskIdret(System.Object obj)
        {
            SCWWBossCreateDeskIDRet msg = obj as SCWWBossCreateDeskIDRet;
            if (msg == null)
            {
                return;
            }
            // The server's message is shown as sent.
            CommonUIUtils.ShowToast(msg.Message);
        }
        #endregion
        #region 查询可被打断飞机详情

        public void GetRewardInterruptInfo()
        {
            // The server's text reply is handled by OnScwwbcdgetInterruptRewardTxt, which opens
            // the stop dialog.
            CSWWBCDGetInterruptRewardTxt acDataport = new CSWWBCDGetInterruptRewardTxt();

            acDataport.RoomId = RoomID;
            acDataport.UserId = Selrevio.Const.Store.userData.uid;
            acDataport.GameType = 1;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CswwbcdgetInterruptRewardTxt, acDataport.ToByteArray());
        }

        private void OnScwwbcdgetInterruptRewardTxt(System.Object obj)
        {
            SCWWBCDGetInterruptRewardTxt msg = obj as SCWWBCDGetInterruptRewardTxt;
            if (msg == null)
            {
                return;
            }
            // The message text is passed to the stop dialog as its open parameter.
            DlgDeluxeOfferRewardStop._ins.Open(null, null, msg.Message);
        }
        #endregion

        #region 打断飞机获得收益

        public void SendInterruptReward()
        {
            CSWWBCDInterruptReward acDataport = new CSWWBCDInterruptReward();

            acDataport.RoomId = RoomID;
            acDataport.UserId = Selrevio.Const.Store.userData.uid;
            acDataport.GameType = 1;
            Singleton<WebSocketManager>.Inst.Send((int)MsgId.CswwbcdinterruptReward, acDataport.ToByteArray());
        }

        private void OnScwwbcdinterruptReward(System.Object obj)
        {
            SCWWBCDInterruptReward msg = obj as SCWWBCDInterruptReward;
            if (msg == null)
            {
                return;
            }
            // Refreshes the wallet and closes the stop dialog that OnScwwbcdgetInterruptRewardTxt
            // opened.
            WkCurrencyMod.Inst.GetWallInfo();
            DlgDeluxeOfferRewardStop._ins.Close();
        }


        #endregion

        #region 重开游戏游戏打点
        //野狼杀补充打点【重开游戏】2022/7/7
        public void ReStartGameDaDian(string gameId)
        {
            if (WolfKillGame.Instance.IsLuxury)
            {
                return;
            }
            if (!IsReMatchGame)
            {
                return;
            }
            // The flag is cleared before the gameId check, so one call always uses it up, even
            // when nothing is recorded.
            IsReMatchGame = false;
            if (string.IsNullOrEmpty(gameId))
            {
                return;
            }
            var Dian_next = new
            {
                //打点点击按钮的GameId
                next_game = gameId
            };
            DaDianSystem.DaDian(Dian_next, "welf_home", "welf_home", "");
        }

        #endregion

        #region 准备游戏
        public void Doclick(int nb)
        {
            CommonUIUtils.ShowLoading(15f, 10180006);
            // The check endpoint is requested with no query string.
            Selrevio.HttpRequestUtil.AsyncGet(LE_API_WolfKill.PLAYER_CHECK_IN_GAME, (s) =>
            {
                CommonUIUtils.HideLoading();
                // selectRoomNum and selectRoomId are kept for ComfirmEnterRoom, which runs later
                // from the dialog.
                selectRoomNum = nb;
                // s is parsed without an empty check, and data.inGame must be an int.
                JsonData jd = JsonMapper.ToObject(s);


                if ((int)jd["data"]["inGame"] == 1)
                {
                    // LitJson's string cast requires roomId to arrive as a JSON string; a numeric
                    // value throws.
                    AppConst._gameParamInfo["roomId"] = Convert.ToInt32((string)jd["data"]["roomId"]);

                    selectRoomId = Convert.ToInt32((string)jd["data"]["roomId"]);
                    CommonUIUtils.ShowDialogCommon(10190031/*"您正在游戏中。或者点击<color=#ffff00>取消</color>可以查看当前游戏，是否加入游戏？"*/, 10180002, 10180001, ComfirmEnterRoom, null);
                    return;
                }
                // When the user is not already in a game, the entry check runs. On success roleNum
                // is set to nb before connecting.
                CanEnterWkRoom(nb, () =>
                {
                    CommonUIUtils.ShowLoading(15f, 10180006/*"连接中..."*/);
                    AppConst._gameParamInfo["roleNum"] = nb;
                    NetMod.Inst.ConnectGame();
                },
                null);

            });
        }

        private void ComfirmEnterRoom()
        {
            // isMidPageRequest is true, so GetWKCanJoin does not ask again in the already-playing
            // case and just runs this callback.
            GetWKCanJoin("", selectRoomId, 0, selectRoomNum, () =>
            {
                CommonUIUtils.ShowLoading(15f, 10180006/*"连接中..."*/);
                NetMod.Inst.ConnectGame();
            },true);
        }
        #endregion

        #region 快速匹配
        public void GetQuickMatchingCost(Action callBack=null)
        {
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.GetQuickMatchingCost,RoomID), "", (json) => {
                DexuleQuickMatchingCostResponse responseOject = JsonConvert.DeserializeObject<DexuleQuickMatchingCostResponse>(json);
                if(responseOject!=null && responseOject.code == 0)
                {
                    callBack?.Invoke();
                    DlgDeluxeOfferQuickMatching._ins.Open(null,null,responseOject.data);
                }
                // The message is toasted whatever the code, and the callback runs before the
                // dialog opens.
                if (!string.IsNullOrEmpty(responseOject.message))
                {
                    CommonUIUtils.ShowToast(responseOject.message);
                }
            },false,false);
        }

        public void QuickMatching(int cost,Action callBack)
        {
            // The template takes RoomID and the cost. The callback runs only for code 0, while any
            // message is shown.
            Selrevio.HttpRequestUtil.AsyncGet(string.Format(LE_API_WolfKill.QuickMatching,RoomID,cost), "", (json) => {
                DexuleQuickMatchingToastResponse responseOject = JsonConvert.DeserializeObject<DexuleQuickMatchingToastResponse>(json);
                if(responseOject !=null)
                {
                    if (responseOject.code == 0)
                    {
                        callBack?.Invoke();
                    }
                    if (!string.IsNullOrEmpty(responseOject.message))
                    {
                        CommonUIUtils.ShowToast(responseOject.message);
                    }
                }
            }, false, false);
        }
        private void OnSCwwroomQuickMatch(System.Object obj)
        {
            // The last progress message is kept for GetRoomPipeiInfo. The payload shape is shown
            // below.
            quickMatch = obj as SCWWRoomQuickMatch;
            /*
             {
              "PushProgress": 3,
              "PushMax": 20
             }
             */
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SetRoomPipeiInfo",obj);
        }

        public SCWWRoomQuickMatch GetRoomPipeiInfo()
        {
            // Null until the first quick-match message arrives.
            return quickMatch;
        }
        #endregion

        public bool IsPlayerOnSeat(int uid)
        {
            // UidForPlayer is null before the first snapshot and after ClearData, and this throws
            // then.
            if (UidForPlayer.ContainsKey(uid)) {
                return true;
            }
            return false;
        }

        private void OnAvatarSnErr(System.Object O)
        {
            // The event payload is not read; the same toast always appears.
            CommonUIUtils.ShowToast("数据异常");
        }

        private void OnBackUpdate(System.Object O)
        {
            // The background download dialog is shown only in dev builds.
            if (AppConst.IS_DEV && !DlgWkBackDload._ins.m_OnOpen)
            {
                DlgWkBackDload._ins.Open(null,null,null);
            }
        }

        public int GetCurRoomRoleNum()
        {
            // Seat count of the current board. It throws when the board id has no config.
            return ConfTableBoardBase.Get(RoomTableBoardId).number;
        }

        public void OnSCPopupTips(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCPopupTips msg = obj as SCPopupTips;
            if (msg == null)
            {
                return;
            }

            // Title, text and button label are copied straight from the message.
            DlgWkPopUpTipsParam param = new DlgWkPopUpTipsParam()
            {
                titleText = msg.Title,
                infoText = msg.Text,
                buttonText = msg.Button,
            };
            DlgWkPopUpTips._ins.Open(null, null, param);
        }

        #region 聊天表情Api

        public async void RequestChatFavoritesExpressionByChatMsg(int pageId, int tableId)
        {
            // TrimStart/TrimEnd strip every leading '(' and trailing ')'. "({...})" becomes
            // "{...}".
            string response = (await HttpUtil.AsyncGet2(string.Format(LE_API_WolfKill.GetExpressionFavoritesList, pageId), string.Empty)).TrimStart('(').TrimEnd(')');
            Debugger.Log("RequestChatFavoritesExpression:" + response);

            RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(response);
            if (rootResponse == null || rootResponse.error != (int)HttpCode.success)
            {
                return;
            }
            // data is turned back into JSON and parsed as the typed list. tableId is passed along
            // unchanged with it.
            List<ChatFavoritesExpressionResponseV2> responseObjects = JsonConvert.DeserializeObject<List<ChatFavoritesExpressionResponseV2>>(rootResponse.data.ToString());
            ChatFavoritesExpressionData data = new ChatFavoritesExpressionData();
            data.tableId = tableId;
            data.ChatFavoritesExpressionResponseV2s = responseObjects;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetChatFavoritesExpressionInfoByChatMsg", data);
        }

        public async void RequestChatExpressionListByChatMsg(int typeId, int tableId)
        {
            // The wrapping is peeled in this order: parentheses, then escapes, then quotes. For
            // example, ("{\"error\":0}") becomes "{\"error\":0}", then "{"error":0}", then
            // {"error":0}.
            var response = Regex.Unescape((await HttpUtil.AsyncGet2(string.Format(LE_API_WolfKill.GetExpressionList,
                typeId), string.Empty)).TrimStart('(').TrimEnd(')')).Trim('"');
            RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(response);
            if (rootResponse == null || rootResponse.error != (int)HttpCode.success)
            {
                return;
            }
            // tableId travels with the list, as in RequestChatFavoritesExpressionByChatMsg.
            List<ChatExpressionResponse> responseObjects = JsonConvert.DeserializeObject<List<ChatExpressionResponse>>(rootResponse.data.ToString());
            ChatExpressionResponseData data = new ChatExpressionResponseData();
            data.TableId = tableId;
            data.ChatExpressionResponses = responseObjects;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetChatExpressionListByChatMsg", data);
        }

        public async void RequestChatExpressionMenuInfoByChatMsg()
        {
            // Unlike the two methods above, this reply is parsed without trimming.
            string response = await HttpUtil.AsyncGet2(LE_API_WolfKill.GetExpressionTypeMenu, string.Empty);
            RootMessageResponse rootResponse = JsonConvert.DeserializeObject<RootMessageResponse>(response);
            if (rootResponse == null || rootResponse.error != (int)HttpCode.success)
            {
                return;
            }
            List<ChatExpressionMenuResponse> responseObjects = JsonConvert.DeserializeObject<List<ChatExpressionMenuResponse>>(rootResponse.data.ToString());


            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_GetChatExpressionMenuInfo", responseObjects);
        }
        #endregion
        #region 进房间聊天消息邀请
        //进房间点击聊天消息邀请
        public void GetWKCanJoinFromPrivateMsg(int fid, int cid)
        {
            // Only shows a toast; no join request is made.
            CommonUIUtils.ShowToast("请前往好友聊天界面接受邀请");
        }
        #endregion
        #region 头部id

        /// <summary>
        /// The config is looked up again only when the scene theme changes. A theme missing from
        /// the table falls back to theme 0.
        /// </summary>
        private WolfKill.Config.ConfTableRoomTheme CurrentThemeConfig
        {
            get
            {
                var theme = GetCurSceneTheme();

                // 如果主题变化了，重新获取配置
                if (theme != this._lastTheme)
                {
                    this._currentConfig = WolfKill.Config.ConfTableRoomTheme.Get(theme);
                    if (this._currentConfig == null)
                    {
                        // Theme 0 must exist in the table, or the theme getters below dereference
                        // null.
                        this._currentConfig = WolfKill.Config.ConfTableRoomTheme.Get(0);
                    }
                    this._lastTheme = theme;
                }

                return this._currentConfig;
            }
        }

        /// <summary>
        /// -1 never matches a theme, so the first read always loads a config.
        /// </summary>
        private int _lastTheme = -1;
        private WolfKill.Config.ConfTableRoomTheme _currentConfig;

        /// <summary>
        /// Accepts colour strings with or without a leading #. ColorUtility.TryParseHtmlString
        /// handles forms such as RRGGBB and RRGGBBAA.
        /// </summary>
        public UnityEngine.Color32 GetColor(string hexColor, byte alphaNum = 255)
        {
            if (string.IsNullOrEmpty(hexColor))
            {
                Debugger.LogError($"颜色配置为空！使用默认色");
                // Empty or unparseable strings fall back to this fixed colour, keeping the
                // caller's alpha.
                return new Color32(0x69,0x5F,0x49,alphaNum);
            }

            // 确保颜色字符串格式正确
            if (!hexColor.StartsWith("#"))
            {
                hexColor = "#" + hexColor;
            }

            // 使用 Unity 的颜色解析
            if (ColorUtility.TryParseHtmlString(hexColor, out Color color))
            {
                // 设置透明度
                color.a = alphaNum / 255f;
                return (Color32)color;
            }

            Debugger.LogError($"颜色解析失败: {hexColor}");
            return new Color32(0x69, 0x5F, 0x49, alphaNum);
        }

        public UnityEngine.Color GetThemeBtnColor()
        {
            // Each theme getter reads one field of the cached theme config, which is reloaded only
            // when the scene theme changes.
            return GetColor(CurrentThemeConfig.gameBtnTextColor);
        }

        public UnityEngine.Color GetThemeBtn2Color()
        {
            return GetColor(CurrentThemeConfig.roomCancelTextColor);
        }

        public UnityEngine.Color GetLeftBtn1Color()
        {
            return GetColor(CurrentThemeConfig.gameCancelBtnTextColor);
        }

        public UnityEngine.Color GetLeftBtn2Color()
        {
            return GetColor(CurrentThemeConfig.gameSkipBtnTextColor);
        }

        /// <summary>
        /// The image getters return the config's strings as stored, empty or not.
        /// </summary>
        public string GetSmallBtnImage()
        {
            return CurrentThemeConfig.roomSmallBtnImg;
        }

        public string GetSmallBtnUnreadyImage()
        {
            return CurrentThemeConfig.roomSmallBtnImgUnReady;
        }

        public string GetSmallBtnReadyImage()
        {
            return CurrentThemeConfig.roomSmallBtnImgReady;
        }

        public string GetBigBtnImage()
        {
            return CurrentThemeConfig.speakBtnImg;
        }

        public string GetMicphoneImage()
        {
            return CurrentThemeConfig.imgMicphone;
        }

        public string GetLeftBtnImage()
        {
            return CurrentThemeConfig.gameLeftBtnImg;
        }

        public string GetLeftCancelBtnImage()
        {
            return CurrentThemeConfig.gameLeftCancelBtnImg;
        }

        public string GetSpeakCircleImg()
        {
            return CurrentThemeConfig.playerSpeakCircleImg;
        }

        public string GetLockImg()
        {
            return CurrentThemeConfig.playerItemLockImg;
        }

        public string GetImageYuYinAn()
        {
            return CurrentThemeConfig.imgSpeakingAn;
        }

        public string GetImageYuYinLiang()
        {
            return CurrentThemeConfig.imgSpeakingLiang;
        }

        public string GetWaveSpineName()
        {
            return CurrentThemeConfig.waveSpineName;
        }

        public string GetThemeGameTimeName()
        {
            return CurrentThemeConfig.gameTimeName;
        }

        public UnityEngine.Color GetHeadVoiceColor()
        {
            // 226 is the alpha byte passed to GetColor, about 89% opacity.
            return GetColor(CurrentThemeConfig.headVoiceColor,226);
        }

        #endregion

        #region 赛事
        public bool IsMatching()
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            // MatchInfo is read without a null check here and in the checks below, except in
            // IsHaoHuaSYFinal.
            return mSnapshotData.MatchInfo.MatchType != 0;
        }

        public bool IsChampionshipMatching()
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            // True when the match type id equals the championship type that SaishiMod defines.
            return mSnapshotData.MatchInfo.MatchTypeId == SaishiMod.Inst.kMatchType_JBS;
        }

        public bool IsMatchLimitUserInfo()
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            return IsMatching() && mSnapshotData.MatchInfo.MatchRoomLimit.HideUserInfo != 0;
        }

        public bool IsMatchLimitCard()
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            return IsMatching() && mSnapshotData.MatchInfo.MatchRoomLimit.HideUserInfo != 0;
        }

        public bool IsMatchLimitGift()
        {
            if (mSnapshotData == null)
            {
                return false;
            }
            // True only when a match is running and gift sending is disabled for it.
            return IsMatching() && mSnapshotData.MatchInfo.MatchRoomLimit.UnableSendGift != 0;
        }

        public bool IsMatchRoomLimit()
        {
            // Dev builds are never match-limited.
            if(AppConst.IS_DEV)
            {
                return false;
            }
            if (mSnapshotData == null)
            {
                return false;
            }
            // Outside dev builds, a match room limits the user unless MatchManageRole is nonzero.
            return IsMatching() && mSnapshotData.MatchManageRole == 0;
        }

        public int GetChampionMatchId()
        {
            if (mSnapshotData == null)
            {
                return 0;
            }
            // Returns 0 without a snapshot; otherwise the snapshot's match id.
            return mSnapshotData.MatchInfo.MatchId;
        }

        public int GetChampionMatchTypeId()
        {
            if (mSnapshotData == null)
            {
                return 0;
            }
            return mSnapshotData.MatchInfo.MatchTypeId;
        }

        public bool IsHaoHuaSYFinal()
        {
            if(mSnapshotData == null || mSnapshotData.MatchInfo == null)
            {
                return false;
            }
            if(mSnapshotData.MatchInfo.MatchTypeId != SaishiMod.Inst.kMatchType_HHSY)
            {
                return false;
            }
            // True only for the HHSY match type at MatchStep 3.
            return mSnapshotData.MatchInfo.MatchStep == 3;
        }

        public void OnSCPopupSaijiTips(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCNewSeasonPopWindow msg = obj as SCNewSeasonPopWindow;
            if (msg == null)
            {
                return;
            }
            // The popup image URL is passed to the season tips dialog as its parameter.
            DlgWkSaiJiTips._ins.Open(null, null, msg.PopImgUrl);
        }

        private void OnSCMatchRuleInfo(System.Object obj)
        {
            if (obj == null)
            {
                return;
            }
            SCWWMatchRuleInfo msg = obj as SCWWMatchRuleInfo;
            if (msg == null)
            {
                return;
            }
            // Stored for later readers; no event is raised.
            saiRuleInfo = msg;
        }

        #endregion
    }

    /// <summary>
    /// Passed to OnRequestStandUp, which only logs the value.
    /// </summary>
    public enum EStandUpState : int
    {
        UpCall = 1,//上树 
        DownCall = 2,//下树 
        ChangeCall = 3,//换树  
        ChangeTable = 4,//换桌
        ChangeServer = 5,//换服
        self = 6,//自己下座
        other = 7,//让他人下座
    }

    public class KeyIndexWK
    {
        public int TableId;
        public int KeyIndex;
    }

    /// <summary>
    /// Event payload for UI_GetChatFavoritesExpressionInfoByChatMsg: the parsed list and the table
    /// id it was requested for.
    /// </summary>
    public class ChatFavoritesExpressionData
    {
        public int tableId;
        public List<ChatFavoritesExpressionResponseV2> ChatFavoritesExpressionResponseV2s;
    }
    /// <summary>
    /// Event payload for UI_GetChatExpressionListByChatMsg, pairing the table id with the parsed
    /// expression list.
    /// </summary>
    public class ChatExpressionResponseData
    {
        public int TableId;
        public List<ChatExpressionResponse> ChatExpressionResponses;
    }
}
