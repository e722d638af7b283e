/*
 * Keeps the game's events as public static delegate fields, each nested class one subject, so a
 * sender and its listeners share only the field and its parameter types. They are plain fields,
 * not C# events, so any code can raise or overwrite them. Listeners should add with += and remove
 * with -=, because an assignment with = drops every other listener. Each field is null until
 * something subscribes, so a raise must check for null first. The fields are static and outlive
 * any dialog, so a handler left subscribed keeps its owner reachable and still runs after that
 * owner closes.
 */
using System;
using System.Collections.Generic;

namespace WolfKill
{
    /// <summary>
    /// The game's events, one group a subject: the modules raise them (SafeInvoke) when a message
    /// or a state changes, and the dialogs and modules that show or follow it subscribe.
    /// </summary>
    public static class Events
    {
        /// <summary>
        /// OnGetNewBarrage hands each listener the whole received message. OpenCloseBarrage carries
        /// no value, so a listener has to read the open or closed state from elsewhere.
        /// </summary>
        public static class Barrage
        {
            public static Action<SCNtfNewBarrage> OnGetNewBarrage;
            public static Action OpenCloseBarrage;
        }

        public static class BattleReplay
        {
            public static Action<ReplayData> OnReceiveReplayData;
        }

        public static class Buff
        {
            public static Action<bool> OnBuffDataChanged;
        }

        public static class DailyTask
        {
            public static Action<int> OnDailyTask_GetReward;
        }

        public static class DrawerEvent
        {
            public static Action<EDrawerItemType, bool> drawer_update_red_point_item;
        }

        /// <summary>
        /// All three connection signals are parameterless, so listeners learn only that the change
        /// happened, with no reason or detail attached.
        /// </summary>
        public static class Net
        {
            public static Action OnDisconnected;
            public static Action OnReconnectFailed;
            public static Action OnWebSocketOpen;
        }

        /// <summary>
        /// Both fields take the same (bool, int, int) arguments, so a handler written for one also
        /// compiles against the other. Mixing them up would raise no error.
        /// </summary>
        public static class PlayerInfo
        {
            public static Action<bool, int, int> OnSltStatusTag;
            public static Action<bool, int, int> OnSltTag;
        }

        /// <summary>
        /// OnRoomIdentifyChange, OnRoomOnline and OnRoomSeatInfoChanged share the Action&lt;int,
        /// SeatInfo&gt; signature, so only the field name tells their handlers apart.
        /// </summary>
        public static class Room
        {
            public static Action<bool> OnAiStateChange;
            public static Action<int> OnAudienceCountChanged;
            /// <summary>
            /// The same list object goes to every listener in turn, so a listener that changes it
            /// changes what later listeners see.
            /// </summary>
            public static Action<List<WatchPlayerData>> OnAudienceListResult;
            public static Action<SCWWDiamondExCoinID> OnAutoCoinsExchange;
            public static Action<int, int> OnPlayerSpeakStateChange;
            public static Action<BossInfoWK> OnRoomBossInfo;
            public static Action OnRoomGameStart;
            public static Action OnRoomGameStop;
            public static Action<int, SeatInfo> OnRoomIdentifyChange;
            public static Action<int, SeatInfo> OnRoomOnline;
            public static Action OnRoomOwnerChange;
            public static Action<int, SeatInfo> OnRoomSeatInfoChanged;
            public static Action<List<SeatInfo>> OnSCWWPutOnDressID;
            public static Action OnStandUpSuccess;
            public static Action<bool> OnTopInfo_watchBattleChanged;
        }

        public static class Scene
        {
            public static Action OnEnterScene;
            public static Action OnLeaveScene;
        }

        /// <summary>
        /// This is the largest group. Pairs such as OnPhaseParamInfo and OnPhaseParamInfoLx,
        /// OnRoleDeath and OnRoleDeathLx, and OnNoticeStage and OnNoticeStageLx are separate fields
        /// with matching signatures. Subscribing to one never receives what is raised on the other,
        /// so a listener that needs both must add itself to both.
        /// </summary>
        public static class TableBoard
        {
            public static Action AllAnimationFinish;
            public static Action<int, PhaseParamInfo> ChangePhaseParamInfo;
            public static Action<bool> CheckDrawBlockBtn;
            public static Action<SCPhaseInfo> OnAddNewPhase;
            public static Action OnBctVoteStart;
            public static Action<int> OnBeLikedResult;
            public static Action<int> OnClearAnimationHint;
            public static Action<int, bool> OnClickLikeSuccess;
            public static Action OnDaysChanged;
            public static Action OnDaysChangedLx;
            public static Action<PBSpeakTypeEnum> OnEndOfSpeech;
            public static Action OnFeedBackEffect;
            public static Action<int, int, PhaseParamInfo> OnHintParamInfo;
            /// <summary>
            /// OnLastWordAgoraNotice and OnLastWordNotice share (int, int, long). Likewise,
            /// OnSpeakAgoraNotice and OnSpeakNotice share (int, long), so each pair differs only by
            /// name.
            /// </summary>
            public static Action<int, int, long> OnLastWordAgoraNotice;
            public static Action<int, int, long> OnLastWordNotice;
            public static Action<int> OnNominatSelect;
            /// <summary>
            /// OnNominateStart and OnNominateEnd both carry SCNotifyFreeSpeech, so a handler cannot
            /// tell start from end by argument type. It must be attached to the intended field.
            /// </summary>
            public static Action<SCNotifyFreeSpeech> OnNominateEnd;
            public static Action<SCNominateResp> OnNominateResp;
            public static Action<SCNotifyFreeSpeech> OnNominateStart;
            public static Action<List<NominateInfo>, int> OnNominateTip;
            public static Action<SCNoticeStageInfo> OnNoticeStage;
            public static Action<SCNoticeStageInfo> OnNoticeStageLx;
            public static Action<int> OnOtherSpeechEnd;
            public static Action<int, int> OnPhaseEnd;
            public static Action<int> OnPhaseGroupIDChanged;
            public static Action<int> OnPhaseIDChanged;
            public static Action<int, int, PhaseParamInfo> OnPhaseParamInfo;
            public static Action<int, int, PhaseParamInfo> OnPhaseParamInfoLx;
            public static Action OnReadySpeak;
            public static Action<int> OnRoleDeath;
            public static Action<int> OnRoleDeathLx;
            public static Action<int, int> OnSelectedRoleResult;
            public static Action<List<SCSelectRoleInfo>> OnSelectedRoles;
            public static Action OnSettlementContinue;
            public static Action<SCHandingResultShow> OnShowPartnershipList;
            public static Action OnSkillInfoChanged;
            public static Action<int> OnSkipSpeak;
            public static Action OnSnapDataChanged;
            public static Action OnSnapSetTimeStage;
            public static Action<int, long> OnSpeakAgoraNotice;
            public static Action OnSpeakEndTotalAgoraNotice;
            public static Action<int, long> OnSpeakNotice;
            public static Action OnSpeakStartTotalAgoraNotice;
            public static Action OnTableBoardInfoChanged;
            public static Action OnTimeStageChanged;
            public static Action OnTimeStageChangedBgmLx;
            public static Action OnTimeStageChangedLx;
            public static Action OnTrialVoteResult;
            public static Action<int> OnTrialVoteStart;
            public static Action<int, int> OnVoteResult;
            /// <summary>
            /// Handlers must take a List&lt;int&gt;, a long and a List&lt;NominateInfo&gt; in that
            /// order. Both lists are shared by reference with every other listener.
            /// </summary>
            public static Action<List<int>, long, List<NominateInfo>> OnVoteValide;
            public static Action OpenOrUpdateDrawer;
        }

        public static class TablePlayer
        {
            public static Action ChooseRoleStepEnd;
            public static Action ClearAllMsgObject;
            public static Action ClearTablePlayerAvatar;
            public static Action<List<int>, List<int>> NoVoteChange;
            public static Action<int> NowPlayerSpeakAddTime;
            public static Action<int, int> OnSkillPerformanceEnd;
            /// <summary>
            /// The argument type is nested in SkillMod, so this event's signature depends on that
            /// module's TicketSelectShow type.
            /// </summary>
            public static Action<int, List<SkillMod.TicketSelectShow>> OnSkillTargetSelected;
            public static Action<int, int> OnTablePlayerInfoChanged;
            public static Action<SCUseSkillResponse> OnUseSkill;
            public static Action ReLoadTablePlayerAvatar;
            public static Action RefrenshBuff;
        }

        public static class Task
        {
            public static Action<int> OnUpdate;
        }

        public static class TeamAudio
        {
            public static Action OnVoiceChanged;
        }

        public static class TimeLine
        {
            public static Action<int> OnTimeLineStopped;
        }

        /// <summary>
        /// The microphone and voice-channel signals: OnIntoWolfChannel pairs a flag with a list of
        /// ints, and ScOnConnect passes two strings whose order is fixed by the signature.
        /// </summary>
        public static class WkAgora
        {
            public static Action<bool, List<int>> OnIntoWolfChannel;
            public static Action<int> OnPlayerSpeak;
            public static Action<int> OnPlayerStop;
            public static Action<string, string> ScOnConnect;
            public static Action<bool> SeverOpenMic;
        }

        /// <summary>
        /// Most police signals carry nothing. OnSCSuperiorPolice, OnScPolicePkInfo and
        /// SCPoliceWaterBreak pass a List&lt;int&gt; that every listener receives as the same
        /// object.
        /// </summary>
        public static class WkPolice
        {
            public static Action AbandonChoosePolice;
            public static Action CanJoinChoosePolice;
            public static Action ClearAllPkIcon;
            public static Action DestroyOrGivePolice;
            public static Action<List<int>> OnSCSuperiorPolice;
            public static Action<List<int>> OnScPolicePkInfo;
            public static Action PoliceChooseSpeakSort;
            public static Action SCBadgeLossInfo;
            public static Action<List<int>> SCPoliceWaterBreak;
            public static Action<int> SCPublishPoliceInfo;
        }
    }
}
