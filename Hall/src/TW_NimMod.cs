/*
 * Wraps the NIM instant-messaging SDK for the hall. It fetches a login token over HTTP, starts the
 * SDK and its audio module, logs in, and then keeps a cache of recent P2P sessions, user name
 * cards and short per-user message lists. Login runs as a chain: LoginNim logs out and unbinds
 * handlers, GetToken fills the app key and token, InitSDK binds the SDK callbacks, DoLogin calls
 * the SDK, and a successful HandleLoginResult loads all recent sessions. SDK callbacks are pushed
 * through NIM.Dispatcher.QueueOnMainThread before they touch shared state or dispatch LE_Event_Mgr
 * events. Outgoing text, image and audio messages first pass a server filter request and are only
 * sent when it reports no error. While kTurnOffWKEvent is false, a parallel set of string events
 * lets the WK side drive the same send, history, card and audio functions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using NIM;
using SimpleJSON;
using IxsaRa;
using Selrevio;
using UnityEngine;
using Const = Selrevio.Const;

/// <summary>
/// Module singleton that owns the NIM login state, the unread counters and the contact, card and
/// message caches. Init and Clear override the ModuleBase hooks.
/// </summary>
public class TW_NimMod : ModuleBase<TW_NimMod>
{
    #region 通用函数
    /// <summary>
    /// Filled by GetToken from the token response. InitSDK puts it in the SDK config and DoLogin
    /// passes it to ClientAPI.Login, which is why both run only inside GetToken's success callback.
    /// </summary>
    string APP_KEY = "";
    /// <summary>
    /// Set from the hall user's uid in GetToken before the token request is sent, and sent as that
    /// request's userid header.
    /// </summary>
    string YOUR_ACCOUNT = "";
    /// <summary>
    /// Holds the token from the response. DoLogin refuses to log in while this or the account is
    /// empty.
    /// </summary>
    string YOUR_PASSWORD = "";
    /// <summary>
    /// Keyed by NIM session id, which is the peer account. Entries are created or refreshed only by
    /// UpdateContactInfo, which never adds hidden sessions; those go to mFilterUnreadDict instead.
    /// </summary>
    public Dictionary<string, ContactSessionData> mContacts;//会话列表
    /// <summary>
    /// Name-card cache keyed by account id, filled by UpdateContactsCards, QueryUserCard and
    /// QueryUserCard_WK. A hit lets callers skip the SDK lookup.
    /// </summary>
    public Dictionary<string, NIM.User.UserNameCard> mUserCardDict;//个人名片列表
    #endregion

    #region 网易SDK部分


    #region 消息体格式
    //command消息通知
    public const string NIM_EVENT_ONRECEIVED_MSG = "Nim_Event_OnReceived_Msg";

    //发送命令消息成功通知
    public const string NIM_EVENT_SENDMSG_SUCCESS = "Nim_Event_SendMsgSuccess";
    public const string NIM_EVENT_SEND_GIFT = "Nim_Event_SendGift";
    public const string NIM_EVENT_SEND_AUDIO = "NIM_EVENT_SEND_AUDIO";
    #endregion



    #region  状态
    /// <summary>
    /// Set only after a successful final login step in HandleLoginResult and reset by Clear.
    /// LoginNim returns early while it is true; SetAllSysMsgRead and GetAllSessionAndContacts_WK do
    /// nothing while it is false.
    /// </summary>
    public bool IsLogin;
    public int AnnounceUnread;
    public int SystemMsgUnread;
    /// <summary>
    /// The amount RealUnReadCount subtracts: the latest counts of hidden sessions plus one for each
    /// ignored system push seen in RecentSessionChange.
    /// </summary>
    public int FilterUnReadCount;
    /// <summary>
    /// Last unread count recorded per hidden session id, so that a repeated update moves
    /// FilterUnReadCount by the difference instead of adding the whole count again.
    /// </summary>
    private Dictionary<string, int> mFilterUnreadDict = new Dictionary<string, int>();
    /// <summary>
    /// Copy of the SDK's total unread, refreshed by every GetNimTotalUnreadCount call and therefore
    /// by every read of RealUnReadCount.
    /// </summary>
    public int NimUnreadCount;
    /// <summary>
    /// Badge total: the SDK unread, minus hidden unread, plus the system and announcement counters.
    /// Example: SDK total 10, FilterUnReadCount 3, SystemMsgUnread 2 and AnnounceUnread 1 give 10 -
    /// 3 + 2 + 1 = 10. Each read queries the SDK and writes three log lines.
    /// </summary>
    public int RealUnReadCount {
        get {
            int total = GetNimTotalUnreadCount();
            Debugger.Log("[RedDot]nimTotalRed:" + total);
            Debugger.Log("[RedDot]filterTotalRedDot:" + FilterUnReadCount);
            Debugger.Log("[RedDot]AnnounceUnread:" + AnnounceUnread);
            return total - FilterUnReadCount + SystemMsgUnread + AnnounceUnread;
        }
    }
    /// <summary>
    /// Raised when a system push whose type is not ignored arrives in RecentSessionChange.
    /// </summary>
    public bool SystemMsgIsUpdate;
    /// <summary>
    /// Last system push, parsed from the Attach JSON of the system session.
    /// </summary>
    public NimPushSysMsg NimPushSysMsgInfo;

    /// <summary>
    /// 发送图片/音频相关
    /// </summary>

    //音频消息相关
    private string _audioPath;
    /// <summary>
    /// These audio fields, together with _audioPath above, hold the result of the last
    /// StopCaptureCallback. SendAudioMsg reads them, so a recording must finish before an audio
    /// message is built.
    /// </summary>
    private string _audioFileExt;
    private int _audioSize;
    private int _audioDuration;
    //图片消息相关

    public string ReceiverId;
    SDKBackData photoInfo;

    /// <summary>
    /// Per-user message cache keyed by numeric uid and ordered newest first; the update code caps
    /// it at 20. Only GetHistoryMessageCallback creates or replaces entries. UpdateContactInfo and
    /// GetLatestHistoryMessageCallBack only prepend to lists that already exist.
    /// </summary>
    public Dictionary<int, List<NIMIMMessage>> UserToNimImMessages = new Dictionary<int, List<NIMIMMessage>>();
    /// <summary>
    /// Room private-chat counterpart, capped at 3 in UpdateContactInfo. That method only prepends
    /// to lists whose uid is already a key.
    /// </summary>
    public Dictionary<int, List<NIMIMMessage>> ChatRoomUserToNimImMessages = new Dictionary<int, List<NIMIMMessage>>();
    private List<NIMMultiClientLoginInfo> _otherClients;
    /// <summary>
    /// Device ids of this account's other logged-in clients, gathered from the login result and
    /// from multi-spot notices, and sent by DoKickOtherClients. An id already in the list is not
    /// added again.
    /// </summary>
    private List<string> _otherClientsDeviceId = new List<string>();
    /// <summary>
    /// True while the multi-device or kick-out tip should show. Every change to it is followed by a
    /// UI_MsgKickOutTip dispatch that carries the new value.
    /// </summary>
    public bool isShowKickOutView;
    /// <summary>
    /// Set only by OnKickedoutCallback, when this client itself is kicked out. It is cleared by
    /// both logout paths and by a successful login.
    /// </summary>
    public bool isKickOut;
    #endregion

    #region init and clear
    /// <summary>
    /// Logs out any SDK session still marked as logged in before the base init runs, then starts
    /// with empty contact and card caches.
    /// </summary>
    public override void Init() {
        NimSdkClean();
        base.Init();

        mContacts = new();
        mUserCardDict = new();

        Debugger.Log("TW_NimMod Init");
    }


    /// <summary>
    /// Removes the handlers that BindEvents subscribes with +=, so the next InitSDK → BindEvents
    /// pass in LoginNim does not subscribe them a second time. It also resets the kick-out state,
    /// releases the audio module, logs out with the change-account type and removes the WK events.
    /// Callbacks set through the Reg* calls are not touched here.
    /// </summary>
    public void NimLoginOut() {
        NIM.TalkAPI.OnSendMessageCompleted -= OnSendMessageResult;
        NIM.TalkAPI.OnReceiveMessageHandler -= OnMessageReceived;
        NIM.Session.SessionAPI.RecentSessionChangedHandler -= RecentSessionChange;
        _otherClientsDeviceId.Clear();
        isShowKickOutView = false;
        isKickOut = false;

        NIMAudio.AudioAPI.UninitModule();
        NIM.ClientAPI.Logout(NIM.NIMLogoutType.kNIMLogoutChangeAccout, OnAppAccountLogoutCompleted);
        DelWolfKillEvent();
    }

    /// <summary>
    /// Same teardown as NimLoginOut but without the SDK logout or the WK event removal. It ends
    /// with Clear, which sets IsLogin false so that a following LoginNim is not skipped.
    /// </summary>
    public void KickOutLoginOut() {
        NIM.TalkAPI.OnSendMessageCompleted -= OnSendMessageResult;
        NIM.TalkAPI.OnReceiveMessageHandler -= OnMessageReceived;
        NIM.Session.SessionAPI.RecentSessionChangedHandler -= RecentSessionChange;
        _otherClientsDeviceId.Clear();
        isShowKickOutView = false;
        isKickOut = false;

        NIMAudio.AudioAPI.UninitModule();
        Clear();
    }

    /// <summary>
    /// Empties the caches and counters. Setting IsLogin false here is what lets LoginNim run again.
    /// </summary>
    public override void Clear() {
        mContacts.Clear();
        mUserCardDict.Clear();

        NimUnreadCount = 0;
        SystemMsgUnread = 0;

        AnnounceUnread = 0;
        FilterUnReadCount = 0;
        mFilterUnreadDict.Clear();
        IsLogin = false;
        base.Clear();
        Debugger.Log("TW_NimMod Clear");
    }




    #endregion init and clear

    #region NIMSDK
    //============登录/登出===============
    /// <summary>
    /// 清理sdk
    /// </summary>
    public void NimSdkClean() {
        Debugger.Log("[alex] clean nim sdk");
        // Only an SDK that reports itself logged in is logged out. DoLogout then releases the SDK
        // in its logout callback.
        if (NIM.ClientAPI.GetLoginState() == NIM.NIMLoginState.kNIMLoginStateLogin) {
            DoLogout();
        }
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    private bool InitSDK() {
        // SDK log lines are forwarded to DumpSDKLog only when running in the Windows editor.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            NIM.GlobalAPI.SetSdkLogCallback(DumpSDKLog);
        }

        NimUtility.NimConfig config = new NimUtility.NimConfig();
        config.AppKey = APP_KEY;

        config.CommonSetting = new NimUtility.SdkCommonSetting {
            MaxLoginRetry = 3,
            PredownloadAttachmentThumbnail = true,
            PreloadImageQuality = 100,
            PreloadImageResize = "100x100",
            SyncSessionAck = true,
            CustomTimeout = 30,
            LogLevel = NimUtility.SdkLogLevel.Pro
        };

        // The SDK config and data go under persistentDataPath/nim_config. APP_KEY must already
        // hold the value from the token response at this point.
        bool success = ClientAPI.Init(Path.Combine(Application.persistentDataPath, "nim_config"), string.Empty, config);

        Debugger.Log("im init:" + Application.persistentDataPath);
        // On failure the audio module is not started and no events are bound. LoginNim then skips
        // DoLogin, so IsLogin stays false.
        if (!success) {
            Debugger.LogError("NIM.ClientAPI.Init failed");
            return false;
        }
        else {
            Debugger.Log("NIM.ClientAPI.Init success!!");
        }

        // The audio module is started after the client so that recording and playback have a
        // module to use. NimLoginOut, KickOutLoginOut and DoLogout release it again.
        NIMAudio.AudioAPI.InitModule(Path.Combine(Application.persistentDataPath, "nim_audio")); //音频

        BindEvents();

        return true;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void BindEvents() {
        NIM.ClientAPI.RegMultiSpotLoginNotifyCb(OnMultiLogin); //多端同时在线的情况
        NIM.ClientAPI.RegKickoutCb(OnKickedoutCallback); //被踢的情况
        NIM.ClientAPI.RegKickOtherClientCb(OnKickOtherClients); //踢其他客户端
        NIMAudio.AudioAPI.RegStopCaptureCb(StopCaptureCallback); //停止录音的回调

        // These three += subscriptions are removed in NimLoginOut and KickOutLoginOut. Binding
        // again without one of those first would deliver each send, receive and session callback
        // twice.
        NIM.TalkAPI.OnSendMessageCompleted += OnSendMessageResult; //发送消息的回调
        NIM.TalkAPI.OnReceiveMessageHandler += OnMessageReceived; //接收消息的回调
        NIM.Session.SessionAPI.RecentSessionChangedHandler += RecentSessionChange;

        // Registers the WK string events. AddWolfKillEvent itself returns at once when
        // kTurnOffWKEvent is true.
        AddWolfKillEvent();
    }

    /// <summary>
    /// 从相册选择图片
    /// </summary>
    public void ChoosePictureFromNative() {
        // The listener is removed again at the start of OnPhotoFinish, so it handles one pick
        // only. ReceiverId must be set before calling, because the picked image is sent to it.
        AMessageProcess.AddMessageListenerStr((int)SDKType.PHOTO, OnPhotoFinish);
        RALBETOR.Photo(1, true, false, false, "发送视频、图片和文件消息", true, 1, 0);
    }

    /// <summary>
    /// 拍照
    /// </summary>
    public void TakePhotoFromNative() {
        // Camera variant of the same one-shot flow, with the result also going to OnPhotoFinish
        // and then to ReceiverId.
        AMessageProcess.AddMessageListenerStr((int)SDKType.PHOTO, OnPhotoFinish);
        RALBETOR.Photo(2, true, false, false, "拍照，并发送视频、图片和文件消息", true, 1, 0);
    }

    /// <summary>
    /// The native result arrives as SDKBackData JSON. Only the first media item is used. Nothing is
    /// sent when the list is empty or when the item has neither a local path nor a URL; otherwise
    /// the image goes to ReceiverId as a non-WK send.
    /// </summary>
    void OnPhotoFinish(string param) {
        AMessageProcess.DelMessageListenerStr((int)SDKType.PHOTO, OnPhotoFinish);
        SDKBackData data = JsonConvert.DeserializeObject<SDKBackData>(param);
        if (data == null || data.mediaList.Count <= 0) {
            return;
        }
        MediaData media = data.mediaList[0];
        Debugger.Log("OnPhotoFinish");
        if (string.IsNullOrEmpty(media.path) && string.IsNullOrEmpty(media.url)) {
            return;
        }
        SendImageMsg(data, ReceiverId, false);
    }

    /// <summary>
    /// Completion arrives in StopCaptureCallback, which BindEvents registers with the audio module.
    /// </summary>
    public void StartAudioCapture() {
        Debugger.Log("=sam= start audio capture");
        NIMAudio.AudioAPI.StartCapture(0, 180, 0, "");
    }

    public void StopAudioCapture() {
        Debugger.Log("=sam= stop audio capture");
        NIMAudio.AudioAPI.StopCapture();
    }

    /// <summary>
    /// Returns the SDK's result for cancelling the current recording.
    /// </summary>
    public bool CancelAudioCapture() {
        return NIMAudio.AudioAPI.CancelCapture();
    }

    //==============发送文本/图片/音频消息===========
    /// <summary>
    /// 录音回调-拿到录音文件和对应的时长，生成消息
    /// </summary>
    /// <param name="rescode"></param>
    /// <param name="file_path"></param>
    /// <param name="file_ext"></param>
    /// <param name="file_size"></param>
    /// <param name="audio_duration"></param>
    public void StopCaptureCallback(int rescode, string file_path, string file_ext, int file_size,
                int audio_duration) {

        // The fields are stored before any event fires, because a listener that sends the audio
        // reads them through SendAudioMsg.
        _audioDuration = audio_duration;
        _audioPath = file_path;
        _audioFileExt = file_ext;
        _audioSize = file_size;

        // NIM_EVENT_SEND_AUDIO always fires; the WK copy fires only when WK events are on.
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TW_NimMod.NIM_EVENT_SEND_AUDIO);
        if (kTurnOffWKEvent) return;

        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("NIM_EVENT_SEND_AUDIO_WK");
    }

    /// <summary>
    /// Only the exact lowercase extension "aac" selects AAC. Anything else, including "AAC" or an
    /// empty string, plays as AMR.
    /// </summary>
    public void PlayAudio(string audioPath, string fileExtension) {
        if (fileExtension == "aac") {
            NIMAudio.AudioAPI.PlayAudio(audioPath, NIMAudio.NIMAudioType.kNIMAudioAAC);
            return;
        }
        NIMAudio.AudioAPI.PlayAudio(audioPath, NIMAudio.NIMAudioType.kNIMAudioAMR);
    }

    /// <summary>
    /// Asks the SDK for the total unread count and also stores it in NimUnreadCount, which
    /// RefreshWKRoomRed_WK and the WK red-dot events read later.
    /// </summary>
    public int GetNimTotalUnreadCount() {
        NimUnreadCount = NIM.Session.SessionAPI.GetAllUnreadMsgCount();
        return NimUnreadCount;
    }
    /// <summary>
    /// Runs on every recent-session change, with the work queued to the main thread. The system
    /// session updates the system counters from its Attach payload; any other session goes through
    /// UpdateContactInfo. Both paths then republish the badge total and the WK room red dot.
    /// </summary>
    void RecentSessionChange(object sender, NIM.Session.SessionChangedEventArgs args) {
        NIM.Dispatcher.QueueOnMainThread(
         () => {
             if (args.Info.Id == "selrevio_system")//处理系统消息
             {
                 if (args != null && args.Info != null && args.Info.Attach != null) {
                     // The payload type decides where the unread goes. Types in ignoreSysMsgTypes
                     // add to FilterUnReadCount, so RealUnReadCount cancels them; other types add
                     // one to SystemMsgUnread. Each change event adds exactly one, whatever the
                     // session's own unread count is.
                     NimPushSysMsgInfo = JsonConvert.DeserializeObject<NimPushSysMsg>(args.Info.Attach);
                     if (!ignoreSysMsgTypes.Contains(NimPushSysMsgInfo.type)) {
                         SystemMsgUnread++;
                         SystemMsgIsUpdate = true;
                         Debugger.Log("sam RecentSessionChange content:" + args.Info.Attach);
                     }
                     else {
                         FilterUnReadCount++;
                     }
                 }
             }
             else {
                 // Content is passed empty. needGetCard asks for a name card only the first time
                 // this session id is cached.
                 UpdateContactInfo(args.Info.Id, args.Info.UnreadCount, args.Info.MsgId, args.Info.MsgType, args.Info.Timetag, "", needGetCard: true, sessionInfo: args.Info);
             }

             // Reading RealUnReadCount here also refreshes NimUnreadCount before the WK event on
             // the next line sends it.
             LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshTotalMessageRedDot", RealUnReadCount);
             if (!kTurnOffWKEvent) LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", NimUnreadCount);
         }
        );
    }
    #endregion


    #region   前端使用的登录，登出接口
    /// <summary>
    /// Runs only after GetToken and InitSDK succeed. The login call itself is queued on the main
    /// thread, and its result goes to HandleLoginResult.
    /// </summary>
    void DoLogin() {
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("DoLoginNim");
        // Empty credentials mean GetToken has not filled them yet, so login is skipped with a
        // warning.
        if (string.IsNullOrEmpty(YOUR_ACCOUNT) || string.IsNullOrEmpty(YOUR_PASSWORD)) {
            Debugger.LogWarning("You should input account and password", LogChannel.Common);
            return;
        }

        Debugger.Log("[alex] login nim:APP_KEY=" + APP_KEY + ",YOUR_ACCOUNT=" + YOUR_ACCOUNT);

        NIM.Dispatcher.QueueOnMainThread(() => {
            NIM.ClientAPI.Login(APP_KEY, YOUR_ACCOUNT, YOUR_PASSWORD, HandleLoginResult);
        });
    }


    /// <summary>
    /// Intermediate linking and logging-in steps are ignored. Only the final login step with a
    /// success code changes any state.
    /// </summary>
    void HandleLoginResult(NIM.NIMLoginResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            Debugger.Log(string.Format("HandleLoginResult IsRelogin: {0} ,{1} , {2}", result.IsRelogin, result.LoginStep, result.Code));
            switch (result.LoginStep) {
                case NIM.NIMLoginStep.kNIMLoginStepLinking:
                case NIM.NIMLoginStep.kNIMLoginStepLink:
                case NIM.NIMLoginStep.kNIMLoginStepLogining:
                    break;
                case NIM.NIMLoginStep.kNIMLoginStepLogin:
                    // On success the client is marked logged in, other devices are recorded for a
                    // later kick, the kick-out flags are cleared and the sessions are loaded. A
                    // failure is only logged and IsLogin stays false, so LoginNim can be called
                    // again.
                    if (result.Code == NIM.ResponseCode.kNIMResSuccess) {
                        Debugger.Log("HandleLoginResult Login success");
                        IsLogin = true;
                        if (result.LoginedClients != null) {
                            for (int i = 0; i < result.LoginedClients.Count; i++) {
                                if (!_otherClientsDeviceId.Contains(result.LoginedClients[i].DeviceID)) {
                                    _otherClientsDeviceId.Add(result.LoginedClients[i].DeviceID);
                                }
                            }
                        }
                        isShowKickOutView = false;
                        isKickOut = false;
                        // The event carries false, so a kick-out tip left over from before is
                        // hidden after a fresh login.
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_MsgKickOutTip", isShowKickOutView);
                        // Must run after IsLogin is set, because the session load calls
                        // SetAllSysMsgRead, which returns early when not logged in.
                        OnLoginNimHandle();
                    }
                    else {
                        Debugger.Log(string.Format("HandleLoginResult Login failed for {0}", result.Code));
                    }
                    break;
                default:
                    break;
            }
        }
        );
    }
    #endregion

    #region 网易登录响应相关的回调

    /// <summary>
    /// Forwards SDK log text from the Windows editor hook. The level argument is not used.
    /// </summary>
    void DumpSDKLog(int level, string log) {
        Debugger.Log("[IM SDK] " + log);
    }

    /// <summary>
    /// An ImIn notice adds newly seen device ids and shows the tip; an ImOut notice removes the
    /// listed ids and hides the tip. Other notify types change nothing. Example: with A known and B
    /// joining, the list becomes A, B; when A leaves, B remains but the tip is hidden anyway.
    /// </summary>
    void OnMultiLogin(NIM.NIMMultiSpotLoginNotifyResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            Debugger.Log("OnMultiLogin result : " + result.Serialize());
            if (result.NotifyType == NIM.NIMMultiSpotNotifyType.kNIMMultiSpotNotifyTypeImIn) {
                for (int i = 0; i < result.OtherClients.Count; i++) {
                    if (!_otherClientsDeviceId.Contains(result.OtherClients[i].DeviceID)) {
                        _otherClientsDeviceId.Add(result.OtherClients[i].DeviceID);
                    }
                }
                isShowKickOutView = true;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_MsgKickOutTip", isShowKickOutView);
            }
            else if (result.NotifyType == NIM.NIMMultiSpotNotifyType.kNIMMultiSpotNotifyTypeImOut) {
                for (int i = 0; i < result.OtherClients.Count; i++) {
                    if (_otherClientsDeviceId.Contains(result.OtherClients[i].DeviceID)) {
                        _otherClientsDeviceId.Remove(result.OtherClients[i].DeviceID);
                    }
                }
                isShowKickOutView = false;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_MsgKickOutTip", isShowKickOutView);
            }
        }
        );
    }

    /// <summary>
    /// This client was kicked out by another one. The known devices are forgotten, isKickOut is set
    /// and the tip is shown. No logout or re-login happens here; KickOutLogin is the path that logs
    /// in again.
    /// </summary>
    void OnKickedoutCallback(NIM.NIMKickoutResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            Debugger.Log(string.Format("OnKickedoutCallback  ClientType - {0}, KickReason - {1}", result.ClientType, result.KickReason));
            _otherClientsDeviceId.Clear();
            isKickOut = true;
            isShowKickOutView = true;
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_MsgKickOutTip", isShowKickOutView);
        }
        );
    }

    /// <summary>
    /// Sends one kick request for all device ids gathered so far, and sends nothing when there are
    /// none. The id list is not cleared here; OnKickOtherClients hides the tip on success.
    /// </summary>
    public void DoKickOtherClients() {
        Debugger.Log("DoKickOtherClients:" + _otherClientsDeviceId.Count);
        if (_otherClientsDeviceId != null) {
            NIM.NIMKickoutOtherDeviceInfo info = new NIM.NIMKickoutOtherDeviceInfo();
            info.DeviceIDs = new();
            for (int i = 0; i < _otherClientsDeviceId.Count; i++) {
                Debugger.Log("DoKickOtherClients deviceId:" + _otherClientsDeviceId[i]);
                info.DeviceIDs.Add(_otherClientsDeviceId[i]);
            }
            if (info.DeviceIDs.Count > 0) {
                NIM.ClientAPI.KickOtherClients(info);
            }
        }
    }

    /// <summary>
    /// Result of DoKickOtherClients. The device ids are joined only for the log line, and only a
    /// success code hides the tip.
    /// </summary>
    void OnKickOtherClients(NIM.NIMKickOtherResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            string devices = string.Empty;
            foreach (var item in result.DeviceIDs) {
                devices += item + " ; ";
            }
            Debugger.Log(string.Format("操作结果:{0},{1}", result.ResCode, devices));
            if (result.ResCode == NIM.ResponseCode.kNIMResSuccess) {
                isShowKickOutView = false;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_MsgKickOutTip", isShowKickOutView);
            }
        }
        );
    }

    //消息发送回调
    void OnSendMessageResult(object sender, NIM.MessageArcEventArgs args) {
        // The send response is only logged. The sent message is then looked up in the local log by
        // id, and SendMsgSuccessdHandle judges success from that lookup.
        NIM.Dispatcher.QueueOnMainThread(() => {
            Debugger.Log(string.Format("OnSendMessageResult : {0}, {1}", args.ArcInfo.MsgId, args.ArcInfo.Response));
            NIM.Messagelog.MessagelogAPI.QuerylogById(args.ArcInfo.MsgId, SendMsgSuccessdHandle);
        });
    }

    /// <summary>
    /// Only a successful log lookup publishes NIM_EVENT_SENDMSG_SUCCESS with the stored message,
    /// plus the WK refresh event when WK events are on. A failed lookup publishes nothing.
    /// </summary>
    void SendMsgSuccessdHandle(NIM.ResponseCode code, string msdId, NIM.NIMIMMessage msg) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            if (code == NIM.ResponseCode.kNIMResSuccess) {
                Debugger.Log("OnSendMessageResult success");
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TW_NimMod.NIM_EVENT_SENDMSG_SUCCESS, msg);
                if (!kTurnOffWKEvent) LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK");
            }
        });
    }

    //接收消息回调
    void OnMessageReceived(object sender, NIM.NIMReceiveMessageEventArgs args) {
        // NIM_EVENT_ONRECEIVED_MSG receives only the message content, not the whole message. WK
        // listeners get a bare refresh event with no payload.
        NIM.Dispatcher.QueueOnMainThread(() => {
            Debugger.Log("OnMessageReceived");
            if (args != null && args.Message != null) {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent(TW_NimMod.NIM_EVENT_ONRECEIVED_MSG, args.Message.MessageContent);
                if (!kTurnOffWKEvent) LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRESH_ONE_NIM_NEW_MESSAGE_WK");
            }
        });
    }
    #endregion 网易登录响应相关的回调

    #region 外部接口 - 登录 释放本地SDK 释放内存
    /// <summary>
    /// Entry point for login. It does nothing while already logged in. Otherwise it first tears
    /// down the previous session so BindEvents starts from unbound handlers, then chains the token
    /// fetch, SDK init and login. If the token request fails, nothing after it runs.
    /// </summary>
    public void LoginNim() {
        if (IsLogin) return;
        NimLoginOut();
        ThreadUtils.DetectCurrentPthreadKeyRemainCount("LoginNim");
        GetToken(() => {
            if (InitSDK()) {
                DoLogin();
            }
        });
    }

    /// <summary>
    /// Re-login after a kick. KickOutLoginOut clears IsLogin so LoginNim proceeds, and LoginNim's
    /// own NimLoginOut performs the SDK logout.
    /// </summary>
    public void KickOutLogin() {
        KickOutLoginOut();
        LoginNim();
    }

    /// <summary>
    /// 获取网易的token
    /// </summary>
    void GetToken(Action callback = null) {
        // The account id is the hall user's uid, also sent as the userid header. On error 0 the
        // response supplies the app key and token and the callback runs. Any other error is only
        // logged and the callback never runs.
        string url = Selrevio.Const.LE_API_Hall.uSelrevioDomain + "/Netease/login?format=json";
        WebHeaderCollection webHeader = new WebHeaderCollection();
        YOUR_ACCOUNT = Selrevio.Const.Store.userData.uid.ToString();
        webHeader.Add("userid", YOUR_ACCOUNT);

        Selrevio.HttpRequestUtil.AsyncGet(url, "", (json) => {
            NimTokenResponse obj = JsonConvert.DeserializeObject<NimTokenResponse>(json);
            if (obj.error == 0) {
                APP_KEY = obj.appkey;
                YOUR_PASSWORD = obj.token;
                Debugger.Log("[alex] GetToken SUCCEED,YOUR_ACCOUNT=" + YOUR_ACCOUNT);
                callback?.Invoke();
            }
            else {
                Debugger.LogError("Get Nim token fail");
            }
        }, webHeader);
    }

    /// <summary>
    /// 退出登录 - 执行到一半不能断的统一处理内存释放
    /// </summary>
    public void DoLogout() {
        // App-exit logout, used by NimSdkClean. The audio module is released at once; the SDK
        // itself is cleaned up in OnAppLogoutCompleted once the logout finishes.
        NIM.ClientAPI.Logout(NIM.NIMLogoutType.kNIMLogoutAppExit, OnAppLogoutCompleted);
        NIMAudio.AudioAPI.UninitModule();
    }

    void OnAppLogoutCompleted(NIM.NIMLogoutResult result) {
        NIM.ClientAPI.Cleanup();
    }

    /// <summary>
    /// Completion of the change-account logout from NimLoginOut. No Cleanup runs here, unlike in
    /// OnAppLogoutCompleted.
    /// </summary>
    void OnAppAccountLogoutCompleted(NIM.NIMLogoutResult result) {
    }
    #endregion 外部接口 - 登录 释放本地SDK 释放内存




    #region 外部接口 - 拉取网易数据
    /// <summary>
    /// Post-login step: reloads all recent sessions.
    /// </summary>
    void OnLoginNimHandle() {
        QueryAllSessionAndContacts();
    }

    /// <summary>
    /// 获取会话列表和联系人
    /// </summary>
    public void QueryAllSessionAndContacts() {
        // The result goes to QueryRecentHandler, which rebuilds the contacts and republishes the
        // badge.
        NIM.Session.SessionAPI.QueryAllRecentSession(QueryRecentHandler);
    }
    //获取会话列表和更新联系人
    void QueryRecentHandler(int totalUnreadCount, NIM.Session.SesssionInfoList result) {
        // The system session is never cached as a contact; it is only marked read through
        // SetAllSysMsgRead with an empty handler. Every other session goes through
        // UpdateContactInfo, which routes hidden ones to the filter counter. The badge event
        // follows once the whole list is done, and totalUnreadCount is not used.
        NIM.Dispatcher.QueueOnMainThread(() => {
            foreach (var item in result.SessionList) {
                if ("selrevio_system" == item.Id) {
                    SetAllSysMsgRead((rescode, info, totalUnreadCounts) => {
                    });
                    continue;
                }
                UpdateContactInfo(item.Id, item.UnreadCount, item.MsgId, item.MsgType, item.Timetag, "", needGetCard: true, sessionInfo: item);
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshTotalMessageRedDot", RealUnReadCount);
        }
        );
    }
    #region 更新数据逻辑

    /// <summary>
    /// True for any string that int.TryParse accepts. Letters, or values beyond int range, count as
    /// non-numeric, so the later Convert.ToInt32 in UpdateContactInfo only sees parseable ids when
    /// callers pass sessionInfo.Id as sessionId.
    /// </summary>
    bool IsNumeric(string input) {
        int number;
        bool isNumeric = int.TryParse(input, out number);
        return isNumeric;
    }

    /// <summary>
    /// A session is hidden when it is the player's own uid, has an empty or non-numeric id, is a
    /// team session, or has a Timetag at least 2592000000 below Gm_Mathf.GetDateLong(). Example:
    /// now 3,000,000,000 and Timetag 400,000,000 differ by 2,600,000,000, so the session is hidden;
    /// a Timetag of 500,000,000 differs by 2,500,000,000 and is kept.
    /// </summary>
    bool IsFilterContact(NIM.Session.SessionInfo sessionInfo) {
        if (sessionInfo.Id == Singleton<TW_PlayerMod>.Inst.m_IndexInfo.uid.ToString()) return true;

        long messageTimestamp = Gm_Mathf.GetDateLong();
        if (string.IsNullOrEmpty(sessionInfo.Id)
            || !IsNumeric(sessionInfo.Id)
            || sessionInfo.SessionType == NIM.Session.NIMSessionType.kNIMSessionTypeTeam
            || messageTimestamp - sessionInfo.Timetag >= 2592000000L) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新缓存里的会话信息
    /// </summary>
    void UpdateContactInfo(string sessionId, int unreadCount, string msgId, NIM.NIMMessageType msgType, long msgTimestamp, string content, bool needGetCard = false, NIM.Session.SessionInfo sessionInfo = null) {
        // Hidden sessions stop here and never enter mContacts or either message cache.
        if (IsFilterContact(sessionInfo)) {
            // Hidden sessions add their unread count so RealUnReadCount can subtract it.
            // Each hidden session contributes only its latest count, and FilterUnReadCount is
            // reset in Clear.
            string filterKey = sessionId ?? string.Empty;
            mFilterUnreadDict.TryGetValue(filterKey, out var oldFilterCount);
            mFilterUnreadDict[filterKey] = unreadCount;
            // Example: a first update of 5 for a session adds 5. A later update of 2 for the same
            // id adds 2 - 5 = -3, so that session now counts as 2.
            FilterUnReadCount += unreadCount - oldFilterCount;
            return;
        }

        if (mContacts == null) {
            mContacts = new Dictionary<string, ContactSessionData>();
        }

        bool isNew = false;
        ContactSessionData ctx;
        // New entries are flagged so that the name card is fetched only the first time a session
        // id appears.
        if (!mContacts.TryGetValue(sessionId, out ctx)) {
            ctx = new ContactSessionData();
            mContacts[sessionId] = ctx;
            ctx.unreadCount = 0;
            isNew = true;
        }

        // Every field is overwritten on each update. content takes the caller's value, which
        // RecentSessionChange and QueryRecentHandler both pass as empty.
        ctx.id = sessionId;
        ctx.unreadCount = unreadCount;
        ctx.msgId = msgId;
        ctx.msgType = msgType;
        ctx.timeTag = msgTimestamp;
        ctx.content = content;
        ctx.isUpdate = true;
        Debugger.Log("UpdateContactsCards:" + sessionInfo.Status);
        if (sessionInfo != null) {
            ctx.sessionInfo = sessionInfo;
        }

        if (needGetCard && isNew) {
            List<string> ids = new() { ctx.id };
            GetImUserCards(ids, UpdateContactsCards, isNew: true);
        }

        // sessionId is numeric here because IsFilterContact already returned for non-numeric ids,
        // as long as callers pass sessionInfo.Id as sessionId.
        int uid = Convert.ToInt32(sessionId);

        //私聊
        if (UserToNimImMessages.ContainsKey(uid) && !DlgPrivateMsg._ins.m_OnOpen) {
            // Runs only when this uid already has a cached list and the private-message dialog is
            // closed. It fetches one local message (limit 1, anchor 0) and puts it at the front.
            // At 20 entries the last one is dropped first, so the size stays at 20: 20 → remove
            // index 19 → insert at 0 → 20. No duplicate check is made.
            GetSessionMessageLogLocally(uid.ToString(), NIM.Session.NIMSessionType.kNIMSessionTypeP2P, 1, 0, (code, id, type, result) => {
                NIM.Dispatcher.QueueOnMainThread(() => {
                    if (code == NIM.ResponseCode.kNIMResSuccess) {
                        for (int i = 0; i < result.Count; i++) {
                            NIMIMMessage msg = result.MsglogCollection[i];
                            if (UserToNimImMessages.TryGetValue(uid, out var list)) {
                                if (list.Count >= 20) {
                                    list.RemoveAt(list.Count - 1);
                                    list.Insert(0, msg);
                                }
                                else {
                                    list.Insert(0, msg);
                                }
                            }
                        }
                    }
                });
            });
        }
        //房间私聊
        if (ChatRoomUserToNimImMessages.ContainsKey(uid) && !DlgChatRoomPrivateChat._ins.m_OnOpen) {
            // Room private-chat version of the same step, run only when that dialog is closed. The
            // list is capped at 3 by dropping index 2 before inserting, so [c, b, a] becomes [new,
            // c, b].
            GetSessionMessageLogLocally(uid.ToString(), NIM.Session.NIMSessionType.kNIMSessionTypeP2P, 1, 0, (code, id, type, result) => {
                NIM.Dispatcher.QueueOnMainThread(() => {
                    if (code == NIM.ResponseCode.kNIMResSuccess) {
                        for (int i = 0; i < result.Count; i++) {
                            NIMIMMessage msg = result.MsglogCollection[i];
                            if (ChatRoomUserToNimImMessages.TryGetValue(uid, out var list)) {
                                if (list.Count >= 3) {
                                    list.RemoveAt(2);
                                    list.Insert(0, msg);
                                }
                                else {
                                    list.Insert(0, msg);
                                }
                            }
                        }
                    }
                });
            });
        }
    }

    /// <summary>
    /// 更新个人名片显示对象
    /// </summary>
    /// <param name="card"></param>
    void UpdateContactsCards(NIM.User.UserNameCard card) {
        // Card callbacks can arrive off the main thread, so this work is queued. The card is
        // attached to an existing contact and is always cached by account id. WK listeners receive
        // (uid, nickname) when WK events are on.
        NIM.Dispatcher.QueueOnMainThread(() => {
            var uid = card.AccountId;
            if (mContacts.TryGetValue(uid, out var ctx)) {
                ctx.card = card;
            }

            //收缓存起来
            mUserCardDict[uid] = card;

            if (!kTurnOffWKEvent) LE_Single<LE_Event_Mgr>.Get().DispatchEvent("REFRESH_USER_NICKNAME_DICT", new object[] { uid, card.NickName });
        });
    }

    /// <summary>
    /// 批量获取名片 - 自动处理离线在线获取
    /// 回复一张名片就回调一次 - 注意会执行多次跑子线程
    /// </summary>
    /// <param name="accountIdList"></param>
    /// <param name="callback"></param>
    public void GetImUserCards(List<string> accountIdList, Action<NIM.User.UserNameCard> callback, bool isNew = false, bool isUserInfoChange = false) {
        // A null or empty list returns at once. The caller's list is changed: local cards are
        // tried first, each id whose card arrives is removed, and only the ids still left are
        // queried online. Example: for ids [1, 2, 3] with local cards for 1 and 3, the callback
        // runs twice and [2] is queried online; if that returns nothing, one missing card is
        // logged.
        if (accountIdList == null || accountIdList.Count < 1) {
            return;
        }
        NIM.User.UserAPI.GetUserNameCard(accountIdList, cardList => {
            if (accountIdList.Count <= 0) {
                return;
            }
            if (cardList != null && cardList.Length > 0) {
                foreach (var card in cardList) {
                    // Removing each delivered id is what leaves only the still-missing ids for the
                    // online query below.
                    accountIdList.Remove(card.AccountId);
                    callback?.Invoke(card);
                }
            }

            if (accountIdList.Count == 0) {
                return;
            }
            // The online lookup covers only ids without a local card; its cards go through the
            // same callback, once per card.
            NIM.User.UserAPI.QueryUserNameCardOnline(accountIdList, onlineCards => {
                if (onlineCards != null && onlineCards.Length > 0) {
                    foreach (var card in onlineCards) {
                        accountIdList.Remove(card.AccountId);
                        callback?.Invoke(card);
                    }
                }
                if (accountIdList.Count > 0) {
                    Debugger.Log($"[alex] 有{accountIdList.Count} 用户名片未获取到");
                }
            });
        });
    }

    #endregion

    #region  联系人相关
    /// <summary>
    /// 设置系统消息会话已读
    /// </summary>
    public void SetAllSysMsgRead(NIM.Session.SessionChangeHandler handler) {
        // Requires IsLogin, so during login it works only after HandleLoginResult has set the
        // flag.
        if (!IsLogin) {
            return;
        }
        // System messages live in the P2P session whose fixed id is also checked in
        // RecentSessionChange and QueryRecentHandler.
        SetSessionUnreadCountZero(NIM.Session.NIMSessionType.kNIMSessionTypeP2P, "selrevio_system", handler);
    }

    /// <summary>
    /// 设置会话已读（清空未读）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="handler"></param>
    public void SetSessionUnreadCountZero(NIM.Session.NIMSessionType type, string id, NIM.Session.SessionChangeHandler handler) {
        // The handler receives the SDK's result. mContacts is not touched here;
        // SessionUnreadCountZero_WK zeroes the cached count in its own handler.
        NIM.Session.SessionAPI.SetUnreadCountZero(type, id, handler);
    }

    /// <summary>
    /// 删除历史会话
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handler"></param>
    public void DeleteRecentSession(string id, NIM.Session.SessionChangeHandler handler) {
        // Always deletes a P2P session. The matching mContacts entry is not removed here.
        NIM.Session.SessionAPI.DeleteRecentSession(NIM.Session.NIMSessionType.kNIMSessionTypeP2P, id, handler);
    }
    #endregion


    #region 聊天记录消息相关
    //批量获取聊天记录消息
    public void GetSessionMessageLogLocally(string accountId, NIM.Session.NIMSessionType sType,
        int limit, long msgAnchorTimetag, NIM.Messagelog.QueryMsglogResultDelegate action) {
        // Reads from the local message log only. The callbacks in this class queue their work onto
        // the main thread before touching caches.
        NIM.Messagelog.MessagelogAPI.QueryMsglogLocally(accountId, sType, limit, msgAnchorTimetag, action);
    }
    #endregion

    #region 个人信息相关
    /// <summary>
    /// A cached card is returned synchronously. Otherwise GetImUserCards fetches it, caches it and
    /// calls back, possibly off the main thread, and never calls back if no card is found.
    /// </summary>
    public void QueryUserCard(string uid, Action<NIM.User.UserNameCard> callback) {
        if (mUserCardDict.TryGetValue(uid, out var card)) {
            callback?.Invoke(card);
            return;
        }
        List<string> ids = new() { uid };
        GetImUserCards(ids, (card) => {
            mUserCardDict[card.AccountId] = card;
            callback?.Invoke(card);
        });
    }

    #endregion
    #endregion 外部接口 - 拉取网易数据

    #region DlgACTnim
    /// <summary>
    /// 发自定义音频消息
    /// </summary>
    /// <param name="receiveId"></param>
    public void SendAudioMsg(string receiveId, bool isWk = false) {
        // Builds the message from the last recording's fields, so it belongs after
        // StopCaptureCallback. The MD5 is computed from the file at _audioPath. The filter request
        // and the send are queued on the main thread.
        Debugger.Log("=sam=  send audio id:" + receiveId);
        NIMAudioMessage msg = new NIMAudioMessage() {
            ReceiverID = receiveId,
            SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            TimeStamp = Helper.toTicks(DateTime.Now),
            LocalFilePath = _audioPath,
            ClientMsgID = NimUtility.Utilities.GenerateGuid(),
            AudioAttachment = new NIM.NIMAudioAttachment() {
                MD5 = Utils.md5file(_audioPath),
                Size = _audioSize,
                RemoteUrl = "",
                DisplayName = "audio",
                FileExtension = _audioFileExt,
                Duration = _audioDuration,
            },
            Roaming = true,
            SavedOffline = true,
            ServerSaveHistory = true,
        };

        NIM.Dispatcher.QueueOnMainThread(() => {
            SendTxtMsgWITHFilteredAudoMsg(msg, isWk);
        });
    }

    /// <summary>
    /// Voice messages are filtered with an empty text and type=voice. On error 0 the message goes
    /// out unchanged; otherwise error_msg is shown through ShowSendResultTips and nothing is sent.
    /// </summary>
    public void SendTxtMsgWITHFilteredAudoMsg(NIMAudioMessage msg, bool isWk = false) {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.MsgFilterUrl + "&uid=" + msg.ReceiverID + "&text=&type=voice", (json) => {
            Debugger.Log("[alex] FilteredTextMsg：" + json);
            MsgFilterResponse response = JsonConvert.DeserializeObject<MsgFilterResponse>(json);
            if (response.error == 0) {
                NIM.TalkAPI.SendMessage(msg);
            }
            else {
                ShowSendResultTips(isWk, response.error_msg);
            }
        });
    }

    /// <summary>
    /// 发自定义图片消息
    /// </summary>
    /// <param name="sdkBackData"></param>
    /// <param name="receiveId"></param>
    /// <param name="isWk"></param>
    public void SendImageMsg(SDKBackData sdkBackData, string receiveId, bool isWk = false) {
        // The message is built before the empty check, so an empty media list just returns without
        // sending. Only the first media item is used, and both its local path and its remote URL
        // go into the message.
        NIMImageMessage msg = new NIMImageMessage {
            ReceiverID = receiveId,
            SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            TimeStamp = Helper.toTicks(DateTime.Now),
            ClientMsgID = NimUtility.Utilities.GenerateGuid(),
        };
        if (sdkBackData == null || sdkBackData.mediaList.Count <= 0) return;
        MediaData photoInfo = sdkBackData.mediaList[0];

        msg.LocalFilePath = photoInfo.path;
        msg.ImageAttachment = new NIM.NIMImageAttachment() {
            Width = photoInfo.width,
            Height = photoInfo.height,
            RemoteUrl = photoInfo.url,
            DisplayName = "img",
            FileExtension = photoInfo.fileExtension,
        };
        msg.Roaming = true;
        msg.SavedOffline = true;
        msg.ServerSaveHistory = true;
        Debugger.Log("[alex] will send msg:" + JsonConvert.SerializeObject(msg));
        NIM.Dispatcher.QueueOnMainThread(() => {
            SendTxtMsgWITHFilteredImageMsg(msg, isWk);
        });
    }

    /// <summary>
    /// URL variant: no local file, only the remote URL and the size. Unlike the SDKBackData
    /// overload, the filter request starts at once instead of being queued.
    /// </summary>
    public void SendImageMsg(string url, int w, int h, string receiveId, bool isWk = false) {
        NIMImageMessage msg = new NIMImageMessage {
            ReceiverID = receiveId,
            SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            TimeStamp = Helper.toTicks(DateTime.Now),
            ClientMsgID = NimUtility.Utilities.GenerateGuid(),
        };
        msg.ImageAttachment = new NIM.NIMImageAttachment() {
            Width = w,
            Height = h,
            RemoteUrl = url
        };
        msg.Roaming = true;
        msg.SavedOffline = true;
        msg.ServerSaveHistory = true;
        Debugger.Log("[alex] will send msg: msgId=" + msg.ClientMsgID);

        SendTxtMsgWITHFilteredImageMsg(msg, isWk);
    }

    /// <summary>
    /// Same filter gate as audio, with type=image and an empty text. On error 0 the image message
    /// is sent unchanged.
    /// </summary>
    public void SendTxtMsgWITHFilteredImageMsg(NIM.NIMImageMessage msg, bool isWk = false) {
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.MsgFilterUrl + "&uid=" + msg.ReceiverID + "&text=&type=image", (json) => {
            Debugger.Log("[alex] FilteredTextMsg：" + json);
            MsgFilterResponse response = JsonConvert.DeserializeObject<MsgFilterResponse>(json);
            if (response.error == 0) {
                NIM.TalkAPI.SendMessage(msg);
            }
            else {
                ShowSendResultTips(isWk, response.error_msg);
            }
        });
    }

    /// <summary>
    /// WK senders get their tip as a PRIVATE_CHAT_SHOW_TOAST_TIPS event. When WK events are off,
    /// they fall back to a hall toast like every other caller.
    /// </summary>
    void ShowSendResultTips(bool isWk, string tips) {
        if (isWk && !kTurnOffWKEvent) {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PRIVATE_CHAT_SHOW_TOAST_TIPS", tips);
        }
        else {
            UIHallUtils.ShowToast(tips);
        }
    }

    /// <summary>
    /// 发送文本
    /// </summary>
    /// <param name="msgTextContent"></param>
    /// <param name="receiveId"></param>
    public void SendTextMsg(string msgTextContent, string receiveId, bool isWk = false) {
        // Plain P2P text message with roaming, offline and server history storage turned on, like
        // the image and audio messages.
        NIMTextMessage msg = new NIMTextMessage {
            ReceiverID = receiveId,
            SessionType = NIM.Session.NIMSessionType.kNIMSessionTypeP2P,
            TimeStamp = Helper.toTicks(DateTime.Now),
            ClientMsgID = NimUtility.Utilities.GenerateGuid(),
            TextContent = msgTextContent,
            Roaming = true,
            SavedOffline = true,
            ServerSaveHistory = true,
        };
        Debugger.Log("[alex] will send msg: msgId=" + msg.ClientMsgID);

        SendTxtMsgWITHFilteredTextMsg(msg, isWk);
    }

    /// <summary>
    /// On error 0 the text that is sent is response.data.text, which replaces what the user typed.
    /// Any other error shows error_msg and nothing is sent.
    /// </summary>
    void SendTxtMsgWITHFilteredTextMsg(NIMTextMessage msg, bool isWk) {
        // The text is escaped and appended to the query string.
        HttpRequestUtil.AsyncGet(Const.LE_API_Hall.MsgFilterUrl + "&uid=" + msg.ReceiverID + "&text=" + Uri.EscapeDataString(msg.TextContent ?? string.Empty) + "&type=text", (json) => {
            Debugger.Log("[alex] FilteredTextMsg：" + json);
            MsgFilterResponse response = JsonConvert.DeserializeObject<MsgFilterResponse>(json);
            if (response.error == 0) {
                msg.TextContent = response.data.text;
                NIM.TalkAPI.SendMessage(msg);
            }
            else {
                ShowSendResultTips(isWk, response.error_msg);
            }
        });
    }
    /// <summary>
    /// 添加关注
    /// </summary>
    /// <param name="uid"></param>
    public void Attend(int uid) {
        // An empty body is treated as a network failure. Error 0 shows a success toast and
        // publishes (uid, 1) on UI_RefreshAttentState. Error 2 is ignored without any message, and
        // any other error shows error_msg.
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.AddAttention, uid), (json) => {
            Debugger.Log("关注CallBack:" + json);
            if (string.IsNullOrEmpty(json)) {
                UIHallUtils.ShowToast("网络异常");
                return;
            }
            var jsonObj = JSON.Parse(json);
            switch (jsonObj["error"].AsInt) {
                case 0:
                    //添加关注成功
                    UIHallUtils.ShowToast("关注成功");
                    //刷新 关注信息（根据传uid 唯一确定）
                    //刷新 关注页面列表信息
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshAttentState", new object[] { uid, 1 });
                    break;
                case 2:
                    break;
                default:
                    //跳出操作
                    UIHallUtils.ShowToast(jsonObj["error_msg"]);
                    break;
            }
        });
    }
    /// <summary>
    /// 取消关注
    /// </summary>
    /// <param name="uid"></param>
    public void UnAttend(int uid) {
        // An empty body shows the network toast. Any non-zero error shows error_msg; success
        // publishes (uid, 0) on UI_RefreshAttentState.
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.CancelAttention, uid), (json) => {
            if (string.IsNullOrEmpty(json)) {
                UIHallUtils.ShowToast("网络异常");
                return;
            }
            var jsonObj = JSON.Parse(json);
            if (jsonObj["error"] != 0) {
                UIHallUtils.ShowToast(jsonObj["error_msg"]);
                return;
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshAttentState", new object[] { uid, 0 });
        });
    }

    /// <summary>
    /// 黑名单操作
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="state"></param>
    public async void SetBlack(int uid, int state) {
        // Updates the server first, then the SDK blacklist: state 1 adds the uid and any other
        // state removes it. The UI event carries the SDK's opt flag as 1 or 0 and is sent on the
        // main thread, only after both steps.
        var content = await HttpRequestUtil.POSTAsync(string.Format(Const.LE_API_Hall.SetBlack, uid, state), "");
        if (string.IsNullOrEmpty(content)) {
            UIHallUtils.ShowToast("网络异常");
        }
        else {
            var jsonObj = JSON.Parse(content);
            if (jsonObj["error"] != 0) {
                UIHallUtils.ShowToast(jsonObj["error_msg"]);
            }
            else {
                NIM.User.UserAPI.SetBlacklist(uid.ToString(), state == 1, (response, accid, opt, jsonExtension, userData) => {
                    NIM.Dispatcher.QueueOnMainThread(() => {
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshBlackState__", new object[] { uid, opt ? 1 : 0 });
                    });
                });
            }
        }
    }

    /// <summary>
    /// Awaited variant; a null or failed result is dropped. WK callers get only the attention value
    /// on RefreshAttentState_WK; all others get (uid, attent) on UI_RefreshAttentState.
    /// </summary>
    public async void GetTeacherMainInfo(string uid, string id, bool isWk = false) {
        var content = await HttpUtil.AsyncGet2(string.Format(Const.LE_API_Hall.Get_TEACHER_MAININFO, uid, id));
        var result = JsonConvert.DeserializeObject<TeacherMainInfo>(content);
        if (result != null && result.error == 0) {
            if (isWk && !kTurnOffWKEvent) {
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("RefreshAttentState_WK", result.info.attent);
            }
            else {
                Debugger.Log($"GetTeacherMainInfo uid:{uid}  Attend:{result.info.attent}");
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshAttentState", new object[] { uid, result.info.attent });
            }
        }
    }

    /// <summary>
    /// Callback variant that publishes both the attention state and the blacklist state for the
    /// uid. It has no WK branch.
    /// </summary>
    public void GetTeacherMainInfoBack(string uid, string id) {
        HttpRequestUtil.AsyncGet(string.Format(Const.LE_API_Hall.Get_TEACHER_MAININFO, uid, id), (json) => {
            var result = JsonConvert.DeserializeObject<TeacherMainInfo>(json);
            if (result.error == 0) {
                var attentState = result.info.attent;
                var blackState = result.info.black;
                Debugger.Log($"GetTeacherMainInfo uid:{uid}  Attend:{result.info.attent}");

                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshAttentState", new object[] { uid, attentState });
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_RefreshBlackState__", new object[] { uid, blackState });
            }
        });
    }
    #endregion DlgACTnim

    #region 狼人杀事件
    /// <summary>
    /// Master switch for the WK bridge; while it is true, this class registers and dispatches no WK
    /// events. AddWolfKillEvent and DelWolfKillEvent each check it, so handlers are removed only if
    /// it has the same value at logout as when they were bound.
    /// </summary>
    public bool kTurnOffWKEvent = false;//关闭狼人杀事件
    /// <summary>
    /// System push types in this set are counted in FilterUnReadCount instead of SystemMsgUnread.
    /// </summary>
    public HashSet<int> ignoreSysMsgTypes = new HashSet<int>() {
        28 //屏蔽的系统推送类型
    };
    /// <summary>
    /// Called from BindEvents after every successful InitSDK. NimLoginOut removes the events again,
    /// and LoginNim runs it before binding anew.
    /// </summary>
    void AddWolfKillEvent() {
        if (kTurnOffWKEvent) return;

        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRESH_WOLF_KILL_PRIVATE_MESSAGE", RefreshWolfKillMessage_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SET_SESSION_UNREAD_COUNT_ZERO", SessionUnreadCountZero_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("REFRESH_ROOM_RED_DOT", RefreshWKRoomRed_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_PRIVATE_CHAT_SENDER_NAME", GetChatSenderName_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("QUART_ALL_SESSION_AND_CONTACTS", GetAllSessionAndContacts_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_SEND_AUDIO_MESSAGE", SendAudioMessage_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_SEND_IMAGE_MESSAGE_DATA", SendImageMessage_Data_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_SEND_IMAGE_MESSAGE_URL", SendImageMessage_Url_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("WK_SEND_TEXT_MESSAGE", SendTextMessage_WK);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_TEACHER_MAIN_INFO", GetTeacherMainInfo_WK);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_SESSION_MESSAGE_LOG_LOCALLY", GetSessionMessageLogLocally_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SET_MESSAGE_LOG_STATUS", SetMsglogStatus_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("SET_MESSAGE_LOG_SUB_STATUS", SetMsglogSubStatus_WK);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("QUERY_USER_CARD_WK", QueryUserCard_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("GET_USER_MESSAGE_LIST_WK", GetUserMessageList_WK);

        LE_Single<LE_Event_Mgr>.Get().AddEvent("START_AUDIO_CAPTURE_WK", StartAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("STOP_AUDIO_CAPTURE_WK", StopAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("CANVEL_AUDIO_CAPTURE_WK", CancelAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().AddEvent("PLAY_AUDIO_WK", PlayAudio_WK);
    }

    /// <summary>
    /// Lists the same event and handler pairs as AddWolfKillEvent, so that every handler added
    /// there is removed here.
    /// </summary>
    void DelWolfKillEvent() {
        if (kTurnOffWKEvent) return;

        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRESH_WOLF_KILL_PRIVATE_MESSAGE", RefreshWolfKillMessage_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SET_SESSION_UNREAD_COUNT_ZERO", SessionUnreadCountZero_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("REFRESH_ROOM_RED_DOT", RefreshWKRoomRed_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_PRIVATE_CHAT_SENDER_NAME", GetChatSenderName_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("QUART_ALL_SESSION_AND_CONTACTS", GetAllSessionAndContacts_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_SEND_AUDIO_MESSAGE", SendAudioMessage_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_SEND_IMAGE_MESSAGE_DATA", SendImageMessage_Data_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_SEND_IMAGE_MESSAGE_URL", SendImageMessage_Url_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("WK_SEND_TEXT_MESSAGE", SendTextMessage_WK);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_TEACHER_MAIN_INFO", GetTeacherMainInfo_WK);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_SESSION_MESSAGE_LOG_LOCALLY", GetSessionMessageLogLocally_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SET_MESSAGE_LOG_STATUS", SetMsglogStatus_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("SET_MESSAGE_LOG_SUB_STATUS", SetMsglogSubStatus_WK);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("QUERY_USER_CARD_WK", QueryUserCard_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("GET_USER_MESSAGE_LIST_WK", GetUserMessageList_WK);

        LE_Single<LE_Event_Mgr>.Get().DelEvent("START_AUDIO_CAPTURE_WK", StartAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("STOP_AUDIO_CAPTURE_WK", StopAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("CANVEL_AUDIO_CAPTURE_WK", CancelAudioCapture_WK);
        LE_Single<LE_Event_Mgr>.Get().DelEvent("PLAY_AUDIO_WK", PlayAudio_WK);


    }

    void RefreshWolfKillMessage_WK(object obj) {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PRIVATE_REFRENSH_MESSAGE", true);
    }

    /// <summary>
    /// obj is the peer uid. After the SDK clears the unread count, the cached contact's unreadCount
    /// is zeroed on the main thread, but only when the result code is 200 and the contact is
    /// cached.
    /// </summary>
    void SessionUnreadCountZero_WK(object obj) {
        int id = Convert.ToInt32(obj);
        SetSessionUnreadCountZero(NIM.Session.NIMSessionType.kNIMSessionTypeP2P, id.ToString(), (rescode, result, totalUnreadCounts) => {
            NIM.Dispatcher.QueueOnMainThread(() => {
                if (rescode == 200 && mContacts.TryGetValue(result.Id, out var ctx)) {
                    ctx.unreadCount = 0;
                }
            });
        });
    }

    /// <summary>
    /// Republishes the cached NimUnreadCount without asking the SDK, so it reflects the last
    /// GetNimTotalUnreadCount call.
    /// </summary>
    void RefreshWKRoomRed_WK(object obj) {
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("WK_REFRESH_ROOM_PRIVATE_CHAT_RED_DOT", NimUnreadCount);
    }

    /// <summary>
    /// Publishes SET_PRIVATE_CHAT_SENDER_NAME at once, with the cached nickname or else the uid as
    /// text. On a cache miss it publishes again when a card with a non-empty nickname arrives.
    /// Example: uid 123 not cached gives "123" now and the nickname later.
    /// </summary>
    void GetChatSenderName_WK(object obj) {
        int id = Convert.ToInt32(obj);
        string _title = id.ToString();
        if (IxsaRa.Singleton<TW_NimMod>.Inst.mUserCardDict.TryGetValue(id.ToString(), out var card)) {
            if (card != null && !string.IsNullOrEmpty(card.NickName)) {
                _title = card.NickName;
            }
        }
        else {
            IxsaRa.Singleton<TW_NimMod>.Inst.QueryUserCard(id.ToString(), card => {
                NIM.Dispatcher.QueueOnMainThread(() => {
                    if (card != null && !string.IsNullOrEmpty(card.NickName)) {
                        _title = card.NickName;
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_PRIVATE_CHAT_SENDER_NAME", _title);
                    }
                });
            });
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("SET_PRIVATE_CHAT_SENDER_NAME", _title);
    }

    /// <summary>
    /// Same reload as QueryAllSessionAndContacts, but only while logged in.
    /// </summary>
    void GetAllSessionAndContacts_WK(object obj) {
        if (!IsLogin) return;
        NIM.Session.SessionAPI.QueryAllRecentSession(QueryRecentHandler);
    }

    /// <summary>
    /// obj is the receiver id. The audio comes from the last finished recording.
    /// </summary>
    void SendAudioMessage_WK(object obj) {
        string receiveId = obj.ToString();
        SendAudioMsg(receiveId, isWk: true);
    }

    /// <summary>
    /// The payload is object[] { SDKBackData, receiverId }.
    /// </summary>
    void SendImageMessage_Data_WK(object obj) {
        object[] objArr = (object[])obj;
        var data = objArr[0] as SDKBackData;
        var receiveId = objArr[1].ToString();
        SendImageMsg(data, receiveId, isWk: true);
    }

    /// <summary>
    /// The payload is object[] { url, width, height, receiverId }; the sizes go through
    /// Convert.ToInt32.
    /// </summary>
    void SendImageMessage_Url_WK(object obj) {
        object[] objArr = (object[])obj;
        var url = objArr[0].ToString();
        var w = Convert.ToInt32(objArr[1]);
        var h = Convert.ToInt32(objArr[2]);
        var receiveId = objArr[3].ToString();
        SendImageMsg(url, w, h, receiveId, isWk: true);
    }

    /// <summary>
    /// The payload is object[] { text, receiverId }; the filtered text may differ from the text
    /// given.
    /// </summary>
    void SendTextMessage_WK(object obj) {
        object[] objArr = (object[])obj;
        var content = objArr[0].ToString();
        var id = objArr[1].ToString();
        SendTextMsg(content, id, isWk: true);
    }

    /// <summary>
    /// The payload is { uid, id }. It is forwarded with isWk so that the result returns as
    /// RefreshAttentState_WK.
    /// </summary>
    void GetTeacherMainInfo_WK(object obj) {
        object[] objArr = (object[])obj;
        var uid = objArr[0].ToString();
        var id = objArr[1].ToString();
        GetTeacherMainInfo(uid, id, isWk: true);
    }

    /// <summary>
    /// The payload is { mode, accountId, limit, anchorTimetag, JSON array of ClientMsgIDs already
    /// shown }. The JSON list replaces msgIdList_WK, so both callbacks de-duplicate against the
    /// caller's current list. Mode 1 uses GetHistoryMessageCallback; any other value uses
    /// GetLatestHistoryMessageCallBack.
    /// </summary>
    void GetSessionMessageLogLocally_WK(object obj) {
        object[] objArr = (object[])obj;
        var mode = Convert.ToInt32(objArr[0]);
        var accid = objArr[1].ToString();
        var limit = Convert.ToInt32(objArr[2]);
        var msgAnchorTimetag = Convert.ToInt64(objArr[3]);
        msgIdList_WK = JsonConvert.DeserializeObject<List<string>>(objArr[4].ToString());
        GetSessionMessageLogLocally(accid, NIM.Session.NIMSessionType.kNIMSessionTypeP2P, limit, msgAnchorTimetag, mode == 1 ? GetHistoryMessageCallback : GetLatestHistoryMessageCallBack);
    }

    /// <summary>
    /// History load. Each message not yet in msgIdList_WK is recorded and published with tag 1. The
    /// uid's cached list is then replaced by just those new messages in query order, even when
    /// there are none, and UpdateContactInfo and the latest-message callback later extend that
    /// list. GET_HISTORY_MESSAGE_AND_LOAD_DATA with false marks the end. Errors are only logged.
    /// </summary>
    void GetHistoryMessageCallback(NIM.ResponseCode code, string accountId, NIM.Session.NIMSessionType sType, NIM.Messagelog.MsglogQueryResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            if (code == NIM.ResponseCode.kNIMResSuccess) {
                List<NIMIMMessage> arr = new();
                for (int i = 0; i < result.Count; i++) {
                    NIMIMMessage msg = result.MsglogCollection[i];
                    // ClientMsgID is the de-duplication key; a message already in the list is
                    // neither published nor cached.
                    if (!msgIdList_WK.Contains(msg.ClientMsgID)) {//过滤重复消息
                        arr.Add(msg);
                        msgIdList_WK.Add(msg.ClientMsgID);
                        string json = GetMessageStr(msg);
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", new object[] { 1, json });
                    }
                }
                var uid = Convert.ToInt32(accountId);
                UserToNimImMessages[uid] = arr;
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", false);
            }
            else {
                string logstr = string.Format("获取 accountId={0}，NIMSessionType={1}，发生错误，错误码：{2}", accountId, sType, code);
                Debugger.LogError(logstr);
            }
        });
    }

    /// <summary>
    /// Serializes a stored message to JSON for the WK events. The as-casts pick a concrete class by
    /// MessageType; if the object is not that class, the cast yields null and the output is the
    /// JSON null literal. Other message types are serialized as they are.
    /// </summary>
    string GetMessageStr(NIM.NIMIMMessage msg) {
        if (msg.MessageType == NIM.NIMMessageType.kNIMMessageTypeText) {
            msg = msg as NIM.NIMTextMessage;
        }
        else if (msg.MessageType == NIM.NIMMessageType.kNIMMessageTypeImage) {
            msg = msg as NIM.NIMImageMessage;
        }
        else if (msg.MessageType == NIM.NIMMessageType.kNIMMessageTypeAudio) {
            msg = msg as NIM.NIMAudioMessage;
        }
        else if (msg.MessageType == NIM.NIMMessageType.kNIMMessageTypeTips) {
            msg = msg as NIM.NIMTipMessage;
        }
        else if (msg.MessageType == NIM.NIMMessageType.kNIMMessageTypeCustom) {
            msg = msg as NIM.NIMCustomMessage<object>;
        }
        return JsonConvert.SerializeObject(msg);
    }

    /// <summary>
    /// Newest-message load. Unseen messages are published with tag 2 and added at the front of the
    /// uid's cached list when one exists, capped at 20 the same way as in UpdateContactInfo. The
    /// end event carries true.
    /// </summary>
    void GetLatestHistoryMessageCallBack(NIM.ResponseCode code, string accountId, NIM.Session.NIMSessionType sType, NIM.Messagelog.MsglogQueryResult result) {
        NIM.Dispatcher.QueueOnMainThread(() => {
            if (code == NIM.ResponseCode.kNIMResSuccess) {
                for (int i = 0; i < result.Count; i++) {
                    NIMIMMessage msg = result.MsglogCollection[i];
                    if (!msgIdList_WK.Contains(msg.ClientMsgID)) {
                        msgIdList_WK.Add(msg.ClientMsgID);
                        string json = GetMessageStr(msg);
                        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", new object[] { 2, json });
                        var uid = Convert.ToInt32(accountId);
                        if (UserToNimImMessages.TryGetValue(uid, out var list)) {
                            if (list.Count >= 20) {
                                list.RemoveAt(list.Count - 1);
                                list.Insert(0, msg);
                            }
                            else {
                                list.Insert(0, msg);
                            }
                        }
                    }
                }
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", true);
            }
            else {
                string logstr = string.Format("获取 accountId={0}，WKNIMSessionType={1}，发生错误，错误码：{2}", accountId, sType, code);
                Debugger.LogError(logstr);
            }
        });
    }

    /// <summary>
    /// Marks the message log entry with this id as read; the result is ignored.
    /// </summary>
    void SetMsglogStatus_WK(object obj) {
        var id = obj.ToString();
        NIM.Messagelog.MessagelogAPI.SetMsglogStatus(id, NIM.Messagelog.NIMMsgLogStatus.kNIMMsgLogStatusRead, (code, msgId) => { });
    }

    /// <summary>
    /// The payload is { msgId, sub-status }; the SDK result is ignored.
    /// </summary>
    void SetMsglogSubStatus_WK(object obj) {
        object[] objArr = (object[])obj;
        var id = objArr[0].ToString();
        var msgLogSubStatus = (NIM.Messagelog.NIMMsgLogSubStatus)objArr[1];
        NIM.Messagelog.MessagelogAPI.SetMsglogSubStatus(id, msgLogSubStatus, (code, msgId) => { });
    }

    /// <summary>
    /// The payload is { dataIdx, uid }, and dataIdx must be a boxed int because of the direct cast.
    /// Whether the card is cached or fetched, LoadCardFunc then handles the icon.
    /// </summary>
    void QueryUserCard_WK(object obj) {
        object[] objArr = (object[])obj;
        var dataIdx = (int)objArr[0];
        var uid = objArr[1].ToString();

        if (mUserCardDict.TryGetValue(uid, out var card)) {
            LoadCardFunc(dataIdx, uid, card);
            return;
        }
        List<string> ids = new() { uid };
        GetImUserCards(ids, (card) => {
            mUserCardDict[card.AccountId] = card;
            LoadCardFunc(dataIdx, uid, card);
        });
    }

    /// <summary>
    /// Resolves the card by SenderID through QueryUserCard. On the main thread it publishes
    /// (dataIdx, IconUrl) only when an icon URL is present.
    /// </summary>
    void LoadCardFunc(int dataIdx, string SenderID, NIM.User.UserNameCard card) {
        QueryUserCard(SenderID, card => {
            NIM.Dispatcher.QueueOnMainThread(() => {
                if (card != null && !string.IsNullOrEmpty(card.IconUrl)) {
                    LE_Single<LE_Event_Mgr>.Get().DispatchEvent("PRIVATE_CHAT_SET_CALL_ICON_WK", new object[] { dataIdx, card.IconUrl });
                }
            });
        });
    }


    /// <summary>
    /// obj must be a boxed int uid. A cached list is replayed as tag-1 messages, followed by the
    /// end event with false. With no cached list, only GET_HISTORY_MESSAGE_WK is published.
    /// </summary>
    void GetUserMessageList_WK(object obj) {
        var uid = (int)obj;
        if (UserToNimImMessages.TryGetValue(uid, out var list)) {
            for (int i = 0; i < list.Count; i++) {
                string json = GetMessageStr(list[i]);
                LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_PRIVATE_CHAT_NEW_MESSAGE", new object[] { 1, json });
            }
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_HISTORY_MESSAGE_AND_LOAD_DATA", false);
            return;
        }
        LE_Single<LE_Event_Mgr>.Get().DispatchEvent("GET_HISTORY_MESSAGE_WK");
    }

    void StartAudioCapture_WK(object obj) {
        StartAudioCapture();
    }

    void StopAudioCapture_WK(object obj) {
        StopAudioCapture();
    }

    void CancelAudioCapture_WK(object obj) {
        CancelAudioCapture();
    }

    /// <summary>
    /// The payload is { path, extension }; an array with fewer than two items does nothing. The
    /// AAC/AMR choice is the same as in PlayAudio.
    /// </summary>
    void PlayAudio_WK(object obj) {
        object[] objArr = (object[])obj;
        if (objArr.Length < 2) return;

        var audioPath = objArr[0].ToString();
        var fileExtension = objArr[1].ToString();

        if (fileExtension == "aac") {
            NIMAudio.AudioAPI.PlayAudio(audioPath, NIMAudio.NIMAudioType.kNIMAudioAAC);
        }
        else {
            NIMAudio.AudioAPI.PlayAudio(audioPath, NIMAudio.NIMAudioType.kNIMAudioAMR);
        }
    }

    //检查转私聊
    public async void CheckChatV4(int uid) {
        // Publishes UI_CheckChatV4 with result.data only when error is 0 and is_show_post is 1. A
        // response that deserializes to null returns without any event.
        string url = string.Format(Const.LE_API_Hall.CheckChatV4, uid);
        Debugger.Log("CheckChatV4 request:" + url);
        string response = await HttpUtil.AsyncGet2(url);
        Debugger.Log("CheckChatV4 response:" + response);
        CheckChatV4Response result = JsonConvert.DeserializeObject<CheckChatV4Response>(response);
        if (result == null) return;

        if (result.error == 0 && result.is_show_post == 1) {
            LE_Single<LE_Event_Mgr>.Get().DispatchEvent("UI_CheckChatV4", result.data);
        }
    }
    #region wk请求
    /// <summary>
    /// Shared ClientMsgID list for WK history de-duplication. It is replaced on each
    /// GET_SESSION_MESSAGE_LOG_LOCALLY request and grows through both history callbacks.
    /// </summary>
    List<string> msgIdList_WK = new List<string>();

    #endregion
    #endregion 狼人杀事件
    #endregion
}
