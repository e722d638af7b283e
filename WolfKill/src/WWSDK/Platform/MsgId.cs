#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;


  #region Enums
  /// <summary>
  ///Optional-代表消息号
  /// </summary>
  public enum MsgId {
    /// <summary>
    /// Every number in this enum travels on the wire, so the client and the game server must agree
    /// on it. A member can be renamed in C#, but changing its number, or giving a skipped number
    /// such as 24, 25, 502 or 505 a new meaning, changes which message a peer thinks it received.
    /// Zero has to come first because proto3 requires a zero value, and it is what an unset MsgId
    /// field reads as, so zero must never stand for a real message. Each OriginalName holds the
    /// name from the .proto file. Google.Protobuf reflection and its JSON formatter use that name,
    /// not the C# member. The C# name is built from it: the "MsgId_" prefix is dropped from
    /// "MsgId_None" to give None, and "SCTableInfo" becomes SctableInfo. Numbers must stay unique,
    /// since two members sharing a value would make a received id ambiguous.
    /// </summary>
    [pbr::OriginalName("MsgId_None")] None = 0,
    /// <summary>
    /// 客户端到游戏服,鉴权
    /// </summary>
    [pbr::OriginalName("CSAuth")] Csauth = 1,
    /// <summary>
    /// 游戏服到客户端,鉴权返回
    /// </summary>
    [pbr::OriginalName("SCAuth")] Scauth = 2,
    /// <summary>
    /// 游戏服到客户端-整个桌子中的数据信息。游戏刚开始或者断线重连会用到此类型消息对玩家端的游戏状态进行恢复。
    /// </summary>
    [pbr::OriginalName("SCSnapshotData")] ScsnapshotData = 3,
    /// <summary>
    /// 游戏服到客户端-游戏开始后发给客户端x个位置已经走出去的角色类型
    /// </summary>
    [pbr::OriginalName("SCTableInfo")] SctableInfo = 4,
    /// <summary>
    /// 游戏服到客户端,游戏开始后会定时向房间内所有用户广播阶段信息
    /// </summary>
    [pbr::OriginalName("SCTimeStageInfo")] SctimeStageInfo = 5,
    /// <summary>
    /// 游戏服到客户端,通知玩家可以发技能了
    /// </summary>
    [pbr::OriginalName("SCAllowUseSkillNotice")] ScallowUseSkillNotice = 6,
    /// <summary>
    /// 游戏服到客户端,通知客户端角色的状态信息
    /// </summary>
    [pbr::OriginalName("SCRoleBuffInfo")] ScroleBuffInfo = 7,
    /// <summary>
    /// 客户端到游戏服, 发技能请求
    /// </summary>
    [pbr::OriginalName("CSUseSkillRequest")] CsuseSkillRequest = 8,
    /// <summary>
    /// 游戏服到客户端,服务器不会广播这个消息,服务器会根据这个消息反馈的结果进行后续逻辑的处理
    /// </summary>
    [pbr::OriginalName("SCUseSkillResponse")] ScuseSkillResponse = 9,
    /// <summary>
    /// 游戏服到客户端,角色技能特效、特殊死亡表演、预言家查人表现等
    /// </summary>
    [pbr::OriginalName("SCRoleSkillEffectInfo")] ScroleSkillEffectInfo = 10,
    /// <summary>
    /// 游戏服到客户端,服务器游戏结束位置信息下发，客户端会断开连接
    /// </summary>
    [pbr::OriginalName("SCGameOver")] ScgameOver = 11,
    /// <summary>
    /// 游戏服到客户端-游戏开始后发给客户端，告诉等客户端开始选择角色,普通玩家选择完角色  狼人选择准备杀的人  女巫是否救人
    /// </summary>
    [pbr::OriginalName("SCSelectRoleNotice")] ScselectRoleNotice = 12,
    /// <summary>
    /// 客户端到游戏服-选择角色请求
    /// </summary>
    [pbr::OriginalName("CSSelectRoleRequest")] CsselectRoleRequest = 13,
    /// <summary>
    /// 游戏服到客户端-服务端选择角色回应结果
    /// </summary>
    [pbr::OriginalName("SCSelectRoleResponse")] ScselectRoleResponse = 14,
    /// <summary>
    /// 客户端到游戏服-客户端-玩家游戏服投票请求
    /// </summary>
    [pbr::OriginalName("CSVoteRequest")] CsvoteRequest = 15,
    /// <summary>
    /// 游戏服到客户端-公布投票结果
    /// </summary>
    [pbr::OriginalName("SCVoteResultNotice")] ScvoteResultNotice = 16,
    /// <summary>
    /// 游戏服到客户端-当游戏阶段发生变化的时候,会广播此消息给所有客户端,只有自身阶段会有特性信息
    /// </summary>
    [pbr::OriginalName("SCPhaseInfo")] ScphaseInfo = 17,
    /// <summary>
    /// 游戏服到客户端-游戏服广播发言人是否可以发言
    /// </summary>
    [pbr::OriginalName("SCSpeakNotice")] ScspeakNotice = 18,
    /// <summary>
    /// 客户端到游戏服-客户端发来的心跳包
    /// </summary>
    [pbr::OriginalName("CSHeartbeat")] Csheartbeat = 19,
    /// <summary>
    /// 游戏服到客户端-游戏服给客户端回的心跳包
    /// </summary>
    [pbr::OriginalName("SCHeartbeat")] Scheartbeat = 20,
    /// <summary>
    /// 游戏服到客户端-服务端让客户端开启遗言
    /// </summary>
    [pbr::OriginalName("SCLastWordNotice")] SclastWordNotice = 21,
    /// <summary>
    /// 客户端到游戏服-客户端发送女巫施展于谁
    /// </summary>
    [pbr::OriginalName("CSSkillSelectTargetSHow")] CsskillSelectTargetShow = 22,
    /// <summary>
    /// 游戏服到客户端-服务器给客户端展示目标
    /// </summary>
    [pbr::OriginalName("SCSkillSelectTargetSHow")] ScskillSelectTargetShow = 23,
    /// <summary>
    /// 游戏服到客户端-服务器告诉客户端死亡信息
    /// </summary>
    [pbr::OriginalName("SCRoleDeathNotice")] ScroleDeathNotice = 26,
    /// <summary>
    /// 游戏服到客户端-游戏期间-某个环节客户端结束时间修改
    /// </summary>
    [pbr::OriginalName("SCPhaseEndTimeModifyNotice")] ScphaseEndTimeModifyNotice = 27,
    /// <summary>
    /// 服务器到客户端通知好人可以选择的票数
    /// </summary>
    [pbr::OriginalName("SCVotableSeatIDs")] ScvotableSeatIds = 28,
    /// <summary>
    /// 服务器给客户端同步状态。场景对应timeline状态的进入状态
    /// </summary>
    [pbr::OriginalName("SCRoleInfo")] ScroleInfo = 29,
    /// <summary>
    /// 客户端请求结束发言
    /// </summary>
    [pbr::OriginalName("CSEndOfSpeech")] CsendOfSpeech = 30,
    /// <summary>
    /// 取消投票
    /// </summary>
    [pbr::OriginalName("CSAbandonVote")] CsabandonVote = 31,
    /// <summary>
    /// 游戏服到客户端-游戏期间-昆特牌发到每个玩家
    /// </summary>
    [pbr::OriginalName("SCPhaseStrDictionaryInfo")] ScphaseStrDictionaryInfo = 32,
    /// <summary>
    /// 游戏服到客户端-伤害条件达成显示-预言家，狼人表演预言家杀死
    /// </summary>
    [pbr::OriginalName("DamageConditionShow")] DamageConditionShow = 33,
    /// <summary>
    /// 客户端到游戏服-客户端-客户端请求游戏状态恢复
    /// </summary>
    [pbr::OriginalName("CSSnapshotData")] CssnapshotData = 34,
    /// <summary>
    /// 游戏服到客户端-游戏服通知客户端发言结束
    /// </summary>
    [pbr::OriginalName("SCEndOfSpeech")] ScendOfSpeech = 35,
    /// <summary>
    /// 游戏服到客户端-通知客户端开启麦克风
    /// </summary>
    [pbr::OriginalName("SCSpeechChannel")] ScspeechChannel = 36,
    /// <summary>
    /// 通知玩家提示信息
    /// </summary>
    [pbr::OriginalName("SCStrDictionaryHintInfo")] ScstrDictionaryHintInfo = 37,
    /// <summary>
    /// 通知玩家显示票数信息
    /// </summary>
    [pbr::OriginalName("SCVoteTicketTypeShow")] ScvoteTicketTypeShow = 38,
    /// <summary>
    /// 游戏服到客户端-阶段结束
    /// </summary>
    [pbr::OriginalName("SCPhaseEndInfo")] ScphaseEndInfo = 39,
    /// <summary>
    /// 战绩查询请求
    /// </summary>
    [pbr::OriginalName("CSBattleRecord")] CsbattleRecord = 40,
    /// <summary>
    /// 战绩查询回包
    /// </summary>
    [pbr::OriginalName("SCBattleRecord")] ScbattleRecord = 41,
    /// <summary>
    /// 服务器通知给该用户信息是因为饿死首夜其他流程没有填补完全，只是先放在总线上
    /// </summary>
    [pbr::OriginalName("SCDrawRoleInfo")] ScdrawRoleInfo = 42,
    /// <summary>
    /// 发弹幕-群发
    /// </summary>
    [pbr::OriginalName("CSSendBarrage2RoomReq")] CssendBarrage2RoomReq = 43,
    /// <summary>
    /// 弹幕群发回包
    /// </summary>
    [pbr::OriginalName("SCSendBarrage2RoomResp")] ScsendBarrage2RoomResp = 44,
    /// <summary>
    /// 放弃技能请求
    /// </summary>
    [pbr::OriginalName("CSGiveUpSkillRequest")] CsgiveUpSkillRequest = 45,
    /// <summary>
    /// 放弃技能回包
    /// </summary>
    [pbr::OriginalName("SCGiveUpSkillResponse")] ScgiveUpSkillResponse = 46,
    /// <summary>
    /// 警长请求设置下一轮顺序
    /// </summary>
    [pbr::OriginalName("CSPoliceSelectSpeakOrder")] CspoliceSelectSpeakOrder = 47,
    /// <summary>
    /// 顺序设置回包
    /// </summary>
    [pbr::OriginalName("SCPoliceSelectSpeakOrder")] ScpoliceSelectSpeakOrder = 48,
    /// <summary>
    /// 通告警徽所属信息
    /// </summary>
    [pbr::OriginalName("SCNotifyPoliceInfo")] ScnotifyPoliceInfo = 49,
    /// <summary>
    /// 废警徽请求
    /// </summary>
    [pbr::OriginalName("CSPoliceWaterBreak")] CspoliceWaterBreak = 50,
    /// <summary>
    /// 废警徽回包
    /// </summary>
    [pbr::OriginalName("SCPoliceWaterBreak")] ScpoliceWaterBreak = 51,
    /// <summary>
    /// 上警发言PK信息
    /// </summary>
    [pbr::OriginalName("SCPolicePKInfo")] ScpolicePkinfo = 52,
    /// <summary>
    /// 警长移交警徽请求
    /// </summary>
    [pbr::OriginalName("CSSuperiorPolice")] CssuperiorPolice = 53,
    /// <summary>
    /// 警长移交警徽回包
    /// </summary>
    [pbr::OriginalName("SCSuperiorPolice")] ScsuperiorPolice = 54,
    /// <summary>
    /// 待选警徽信息
    /// </summary>
    [pbr::OriginalName("SCPublishPoliceInfo")] ScpublishPoliceInfo = 55,
    /// <summary>
    /// 警长掉警徽通知
    /// </summary>
    [pbr::OriginalName("SCBadgeLossInfo")] ScbadgeLossInfo = 56,
    /// <summary>
    /// 流失警长警徽通知
    /// </summary>
    [pbr::OriginalName("CSTurnOverPolice")] CsturnOverPolice = 57,
    /// <summary>
    /// 流失警长警徽通知回包
    /// </summary>
    [pbr::OriginalName("SCTurnOverPolice")] ScturnOverPolice = 58,
    /// <summary>
    /// 强制警长警徽通知
    /// </summary>
    [pbr::OriginalName("CSCompelPolice")] CscompelPolice = 59,
    /// <summary>
    /// 强制警长警徽通知回包
    /// </summary>
    [pbr::OriginalName("SCCompelPolice")] SccompelPolice = 60,
    /// <summary>
    /// 离线通知 广播
    /// </summary>
    [pbr::OriginalName("SCUserLineNtf")] ScuserLineNtf = 61,
    /// <summary>
    /// 客户请求评议组信息
    /// </summary>
    [pbr::OriginalName("CSCouncilInfo")] CscouncilInfo = 62,
    /// <summary>
    /// 服务器通知客户端评议组信息
    /// </summary>
    [pbr::OriginalName("SCCouncilInfo")] SccouncilInfo = 63,
    /// <summary>
    /// 房间投诉
    /// </summary>
    [pbr::OriginalName("CSRoomComplaintReq")] CsroomComplaintReq = 64,
    /// <summary>
    /// 房间投诉回包
    /// </summary>
    [pbr::OriginalName("SCRoomComplaintResp")] ScroomComplaintResp = 65,
    /// <summary>
    /// 请求申请加入排查投诉
    /// </summary>
    [pbr::OriginalName("CSRoomToExamineComplaintReq")] CsroomToExamineComplaintReq = 66,
    /// <summary>
    /// 请求申请加入排查投诉回包
    /// </summary>
    [pbr::OriginalName("SCRoomToExamineComplaintResp")] ScroomToExamineComplaintResp = 67,
    /// <summary>
    /// 排查投诉推送消息
    /// </summary>
    [pbr::OriginalName("NTFComplaintToExamine")] NtfcomplaintToExamine = 68,
    /// <summary>
    /// 客户端-请求增加客户端的操作时间
    /// </summary>
    [pbr::OriginalName("CSIncrTimeRequest")] CsincrTimeRequest = 69,
    /// <summary>
    /// 游戏服到客户端-游戏服通知客户端增加时间结果
    /// </summary>
    [pbr::OriginalName("SCIncrTimeResponse")] ScincrTimeResponse = 70,
    /// <summary>
    /// 游戏服到客户端- 36人板子时狼人才能看到好人 游戏刚开始或者断线重连会用到此类型消息对玩家端的游戏状态进行恢复
    /// </summary>
    [pbr::OriginalName("SCTableRoleInfoToWolf")] SctableRoleInfoToWolf = 71,
    /// <summary>
    /// 客户端发言开始上报游戏服务器
    /// </summary>
    [pbr::OriginalName("CSSpeakStartReq")] CsspeakStartReq = 72,
    /// <summary>
    /// 游戏服回包发言开始上报游戏服务器
    /// </summary>
    [pbr::OriginalName("SCSpeakStartResp")] ScspeakStartResp = 73,
    /// <summary>
    /// 同一阶段,当有多人死亡时,将人物死亡信息集合发给客户端,某个阶段的过场动画时间按多少秒算需要批量传给客户端建议过场动画时间=死亡人数*过场动画时间
    /// </summary>
    [pbr::OriginalName("SCRoleDeathNoticeList")] ScroleDeathNoticeList = 74,
    /// <summary>
    /// 等级升级广播
    /// </summary>
    [pbr::OriginalName("SCRankLevelUp")] ScrankLevelUp = 75,
    /// <summary>
    /// 游戏服到客户端-游戏服通知客户端加入语音房间结果
    /// </summary>
    [pbr::OriginalName("SCSpeechChannelCocos")] ScspeechChannelCocos = 76,
    /// <summary>
    /// 客户端出发右侧快按钮 请求西安开始讲话
    /// </summary>
    [pbr::OriginalName("CSClickSpeakReq")] CsclickSpeakReq = 77,
    /// <summary>
    /// 游戏服回包结果
    /// </summary>
    [pbr::OriginalName("SCClickSpeakResp")] ScclickSpeakResp = 78,
    /// <summary>
    /// 设置发言方式
    /// </summary>
    [pbr::OriginalName("CSSetSpeakTypeReq")] CssetSpeakTypeReq = 79,
    /// <summary>
    /// 设置发言方式回包
    /// </summary>
    [pbr::OriginalName("SCSetSpeakTypeResp")] ScsetSpeakTypeResp = 80,
    /// <summary>
    /// 游戏服下发赛季后奖励
    /// </summary>
    [pbr::OriginalName("SCSeasonReward")] ScseasonReward = 81,
    /// <summary>
    /// 上警非狼人流程-服务器通知客户端可以进行投票的位置信息和票数信息
    /// </summary>
    [pbr::OriginalName("SCTrialVotableSeatIDs")] SctrialVotableSeatIds = 82,
    /// <summary>
    /// 上警非狼人流程-客户端-玩家游戏服投票请求
    /// </summary>
    [pbr::OriginalName("CSTrialVoteRequest")] CstrialVoteRequest = 83,
    /// <summary>
    /// 上警非狼人流程-客户端-玩家游戏服取消投票
    /// </summary>
    [pbr::OriginalName("CSTrialAbandonVote")] CstrialAbandonVote = 84,
    /// <summary>
    /// 上警非狼人流程-游戏服到客户端-广播公布投票结果
    /// </summary>
    [pbr::OriginalName("SCTrialVoteResultNotice")] SctrialVoteResultNotice = 85,
    /// <summary>
    /// 上警非狼人流程-通知玩家显示票数信息
    /// </summary>
    [pbr::OriginalName("SCTrialVoteTicketTypeShow")] SctrialVoteTicketTypeShow = 86,
    /// <summary>
    /// 客户端到游戏服-播放自定义动画
    /// </summary>
    [pbr::OriginalName("CSPlayerAnim")] CsplayerAnim = 87,
    /// <summary>
    /// 游戏服到客户端-播放自定义动画
    /// </summary>
    [pbr::OriginalName("SCPlayerAnim")] ScplayerAnim = 88,
    /// <summary>
    /// 投诉点评
    /// </summary>
    [pbr::OriginalName("CSContestComplaintReq")] CscontestComplaintReq = 89,
    /// <summary>
    /// 投诉点评回包
    /// </summary>
    [pbr::OriginalName("SCContestComplaintResp")] SccontestComplaintResp = 90,
    /// <summary>
    /// 提名走金水
    /// </summary>
    [pbr::OriginalName("CSNominateReq")] CsnominateReq = 91,
    /// <summary>
    /// 提名请求回包
    /// </summary>
    [pbr::OriginalName("SCNominateResp")] ScnominateResp = 92,
    /// <summary>
    /// 游戏服通知玩家可以开启自由发言
    /// </summary>
    [pbr::OriginalName("SCNotifyFreeSpeech")] ScnotifyFreeSpeech = 93,
    /// <summary>
    /// 游戏服通知玩家自由发言结束
    /// </summary>
    [pbr::OriginalName("SCEndFreeSpeech")] ScendFreeSpeech = 94,
    /// <summary>
    /// 对局内聊天
    /// </summary>
    [pbr::OriginalName("SCNotifyMessage")] ScnotifyMessage = 95,
    /// <summary>
    /// 私聊发送请求
    /// </summary>
    [pbr::OriginalName("CSPrivateChat")] CsprivateChat = 96,
    /// <summary>
    /// 私聊提示
    /// </summary>
    [pbr::OriginalName("SCPrivateChat")] ScprivateChat = 97,
    /// <summary>
    /// 去掉聊天红点请求
    /// </summary>
    [pbr::OriginalName("CSRemoveChatRedPoint")] CsremoveChatRedPoint = 98,
    /// <summary>
    /// 去掉聊天红点回包
    /// </summary>
    [pbr::OriginalName("SCRemoveChatRedPoint")] ScremoveChatRedPoint = 99,
    /// <summary>
    /// 请求好人加载之前选择好的角色信息
    /// </summary>
    [pbr::OriginalName("SCTableGoodRoleNoSelect")] SctableGoodRoleNoSelect = 100,
    /// <summary>
    /// MessageID:101-好人发体力技能 狼人撤回刀人环节播放动画
    /// </summary>
    [pbr::OriginalName("SCHandingResultShow")] SchandingResultShow = 101,
    /// <summary>
    /// 通知客户端有玩家离线
    /// </summary>
    [pbr::OriginalName("CSWWUserOutGame")] CswwuserOutGame = 102,
    /// <summary>
    /// 下发客户端玩家离线
    /// </summary>
    [pbr::OriginalName("SCWWUserOutGame")] ScwwuserOutGame = 103,
    /// <summary>
    /// 请求发言增加时间的回应
    /// </summary>
    [pbr::OriginalName("SCIncrSpeakTimeResponse")] ScincrSpeakTimeResponse = 104,
    /// <summary>
    /// 玩家响应
    /// </summary>
    [pbr::OriginalName("SCRoleInviteResponse")] ScroleInviteResponse = 105,
    /// <summary>
    /// 游戏服到客户端,角色对同阶段角色发起邀请
    /// </summary>
    [pbr::OriginalName("SCRoleNotify")] ScroleNotify = 501,
    /// <summary>
    /// 游戏服到客户端-星霞直播讯飞
    /// </summary>
    [pbr::OriginalName("SCXunfeiInfo")] ScxunfeiInfo = 503,
    /// <summary>
    /// 语音识别请求
    /// </summary>
    [pbr::OriginalName("CSVoiceRecognize")] CsvoiceRecognize = 504,
    /// <summary>
    /// 退后台
    /// </summary>
    [pbr::OriginalName("CSOnBackGround")] CsonBackGround = 506,
    /// <summary>
    /// 客户端公告面板
    /// </summary>
    [pbr::OriginalName("SCGamePopUp")] ScgamePopUp = 507,
    /// <summary>
    /// 通知消息
    /// </summary>
    [pbr::OriginalName("SCGameNotifyMsg")] ScgameNotifyMsg = 508,
    /// <summary>
    /// 请求退出房间
    /// </summary>
    [pbr::OriginalName("CSQuitRoom2LobbyRequest")] CsquitRoom2LobbyRequest = 901,
    /// <summary>
    /// This is the reply to CsquitRoom2LobbyRequest (901), and the ids run consecutively. Handlers
    /// that key on the request id and expect the response id must change together if either number
    /// moves.
    /// </summary>
    [pbr::OriginalName("SCQuitRoom2LobbyResponse")] ScquitRoom2LobbyResponse = 902,
    /// <summary>
    /// 请求客户端设置
    /// </summary>
    [pbr::OriginalName("CSClientSettingsRequest")] CsclientSettingsRequest = 903,
    /// <summary>
    /// 客户端上报
    /// </summary>
    [pbr::OriginalName("CSWWReportOpenVoice")] CswwreportOpenVoice = 983,
    /// <summary>
    /// 服务器推送快速结束是否成功
    /// </summary>
    [pbr::OriginalName("SCQuickGameOverResult")] ScquickGameOverResult = 984,
    /// <summary>
    /// 服务器推送重新开始发起结果
    /// </summary>
    [pbr::OriginalName("SCRestartGameResult")] ScrestartGameResult = 985,
    /// <summary>
    /// 游戏服请求 快速结束
    /// </summary>
    [pbr::OriginalName("CSQuickGameOverRequest")] CsquickGameOverRequest = 986,
    /// <summary>
    /// This is the direct reply to CsquickGameOverRequest (986). It is a separate id from
    /// ScquickGameOverResult (984), which the server pushes when a quick end succeeds or fails. A
    /// handler for one does not receive the other.
    /// </summary>
    [pbr::OriginalName("SCQuickGameOverResponse")] ScquickGameOverResponse = 987,
    /// <summary>
    /// 请求重新开始提议
    /// </summary>
    [pbr::OriginalName("CSRestartGameRequest")] CsrestartGameRequest = 988,
    /// <summary>
    /// This is the direct reply to CsrestartGameRequest (988). ScrestartGameResult (985) is a
    /// separate push carrying the outcome of the restart proposal, so the two ids must not be
    /// merged or swapped.
    /// </summary>
    [pbr::OriginalName("SCRestartGameResponse")] ScrestartGameResponse = 989,
    /// <summary>
    /// 举报
    /// </summary>
    [pbr::OriginalName("CSWWReportVoice")] CswwreportVoice = 990,
    /// <summary>
    /// 用户喜爱读取/替换角色 服务器推送客户端
    /// </summary>
    [pbr::OriginalName("SCWWAvatarUpdate")] ScwwavatarUpdate = 991,
    /// <summary>
    /// 评议组成员信息获取
    /// </summary>
    [pbr::OriginalName("SCCouncilInfoUpdate")] SccouncilInfoUpdate = 992,
    /// <summary>
    /// 分享奖励光效
    /// </summary>
    [pbr::OriginalName("SCWWFeedBackEffectID")] ScwwfeedBackEffectId = 993,
    /// <summary>
    /// 关闭游戏
    /// </summary>
    [pbr::OriginalName("SCGameDestroy")] ScgameDestroy = 994,
    /// <summary>
    /// 游戏服到客户端 永久红点提示
    /// </summary>
    [pbr::OriginalName("SCPermanentRedTip")] ScpermanentRedTip = 995,
    /// <summary>
    /// 普通提示/倒计时
    /// </summary>
    [pbr::OriginalName("SCNoticeStage")] ScnoticeStage = 996,
    /// <summary>
    /// 游戏服到客户端,弹出错误信息
    /// </summary>
    [pbr::OriginalName("SCToast")] Sctoast = 997,
    /// <summary>
    /// 通知房间中的玩家上线状态
    /// </summary>
    [pbr::OriginalName("CSOnlineRequest")] CsonlineRequest = 998,
    /// <summary>
    /// 请求开始游戏
    /// </summary>
    [pbr::OriginalName("CSRoomStartGame")] CsroomStartGame = 999,
    /// <summary>
    /// 客户端-弹幕广播
    /// </summary>
    [pbr::OriginalName("SCNtfNewBarrage")] ScntfNewBarrage = 1001,
    /// <summary>
    /// This is a server-to-client id in the 1000 range, separate from the quit request and reply at
    /// 901 and 902. A client that only listens for 902 will not see this broadcast.
    /// </summary>
    [pbr::OriginalName("SCBroadcastQuitRoom2Lobby")] ScbroadcastQuitRoom2Lobby = 1002,
    /// <summary>
    /// 用户开始游戏
    /// </summary>
    [pbr::OriginalName("IRoomPlatformGameStart")] IroomPlatformGameStart = 4001,
    /// <summary>
    /// This pairs with IroomPlatformGameStart (4001). The 4000-range ids carry the "IRoom" prefix,
    /// unlike the CS/SC ids elsewhere in this enum.
    /// </summary>
    [pbr::OriginalName("IRoomPlatformGameEnd")] IroomPlatformGameEnd = 4002,
    /// <summary>
    /// 请求用户信息 广播消息
    /// </summary>
    [pbr::OriginalName("IRoomPlatformGameGetUserInfo")] IroomPlatformGameGetUserInfo = 4003,
    /// <summary>
    /// 请求检查房间内昵称-游戏内部-请求服务器判断是否有脏字
    /// </summary>
    [pbr::OriginalName("IRoom2PlatformMaskWordCheckAsk")] Iroom2PlatformMaskWordCheckAsk = 4004,
    /// <summary>
    /// 请求检查房间内昵称-平台内部-服务器检查是否有脏字回应(如果有脏字修改昵 称，没有脏字原昵称返回)
    /// </summary>
    [pbr::OriginalName("IRoom2PlatformMaskWordCheckAns")] Iroom2PlatformMaskWordCheckAns = 4005,
    /// <summary>
    /// 上报游戏事件
    /// </summary>
    [pbr::OriginalName("IRoom2PlatformEventMsg")] Iroom2PlatformEventMsg = 4007,
    /// <summary>
    /// 上报房间状态
    /// </summary>
    [pbr::OriginalName("IRoom2UserStatusMsg")] Iroom2UserStatusMsg = 4008,
    /// <summary>
    /// 用户购买土豪皮肤成功消息
    /// </summary>
    [pbr::OriginalName("IRoom2UserPayRoleMsg")] Iroom2UserPayRoleMsg = 4009,
    /// <summary>
    /// 游戏服到平台-游戏内部-获取玩家当前积分
    /// </summary>
    [pbr::OriginalName("IRoom2PlatformCreditChange")] Iroom2PlatformCreditChange = 4010,
    /// <summary>
    /// 游戏服到平台-游戏内部-获取玩家最高等级
    /// </summary>
    [pbr::OriginalName("IRoom2PlatformGetUserMaxLevel")] Iroom2PlatformGetUserMaxLevel = 4011,
    /// <summary>
    /// 请求玩家登录
    /// </summary>
    [pbr::OriginalName("CSPlatformLogin")] CsplatformLogin = 5001,
    /// <summary>
    /// 登录回复
    /// </summary>
    [pbr::OriginalName("SCPlatformLogin")] ScplatformLogin = 5002,
    /// <summary>
    /// 房主变化
    /// </summary>
    [pbr::OriginalName("SCRoomOwnerChange")] ScroomOwnerChange = 5003,
    /// <summary>
    /// 玩家坐下
    /// </summary>
    [pbr::OriginalName("SCSitDown")] ScsitDown = 5004,
    /// <summary>
    /// 玩家站起
    /// </summary>
    [pbr::OriginalName("SCStandUp")] ScstandUp = 5005,
    /// <summary>
    /// 游戏状态变化
    /// </summary>
    [pbr::OriginalName("SCStateChange")] ScstateChange = 5006,
    /// <summary>
    ///准备
    /// </summary>
    [pbr::OriginalName("SCReady")] Scready = 5007,
    /// <summary>
    /// 取消准备
    /// </summary>
    [pbr::OriginalName("SCUnReady")] ScunReady = 5008,
    /// <summary>
    /// 开始游戏
    /// </summary>
    [pbr::OriginalName("SCStartGame")] ScstartGame = 5009,
    /// <summary>
    /// 请求坐下
    /// </summary>
    [pbr::OriginalName("CSSitDown")] CssitDown = 5010,
    /// <summary>
    /// 请求站起
    /// </summary>
    [pbr::OriginalName("CSStandUp")] CsstandUp = 5011,
    /// <summary>
    /// 请求准备
    /// </summary>
    [pbr::OriginalName("CSReady")] Csready = 5012,
    /// <summary>
    /// 请求取消准备
    /// </summary>
    [pbr::OriginalName("CSUnReady")] CsunReady = 5013,
    /// <summary>
    /// 请求开始游戏
    /// </summary>
    [pbr::OriginalName("CSStartGame")] CsstartGame = 5014,
    /// <summary>
    /// 玩家上线
    /// </summary>
    [pbr::OriginalName("CSOnConnect")] CsonConnect = 5015,
    /// <summary>
    /// This is the reply id for CsonConnect (5015). The V2 request CsonConnectV2 (5036) has no
    /// separate SC id in this enum.
    /// </summary>
    [pbr::OriginalName("SCOnConnect")] SconConnect = 5016,
    /// <summary>
    ///获取房间信息根据房间号
    /// </summary>
    [pbr::OriginalName("CSMeteRoom")] CsmeteRoom = 5017,
    /// <summary>
    /// This is the reply id for CsmeteRoom (5017). CsmeteRoomV2 (5030) has no V2-specific reply id
    /// here.
    /// </summary>
    [pbr::OriginalName("SCMeteRoom")] ScmeteRoom = 5018,
    /// <summary>
    /// 修改用户自己说话状态
    /// </summary>
    [pbr::OriginalName("CSVoiceStatus")] CsvoiceStatus = 5019,
    /// <summary>
    /// This is the reply id for CsvoiceStatus (5019), placed directly after its request like the
    /// other CS/SC pairs in the 5000 range.
    /// </summary>
    [pbr::OriginalName("SCVoiceStatus")] ScvoiceStatus = 5020,
    /// <summary>
    /// 服务器通知玩家游戏开始
    /// </summary>
    [pbr::OriginalName("SCOnNewGame")] SconNewGame = 5021,
    /// <summary>
    /// 玩家替他人申请到观战位NEW
    /// </summary>
    [pbr::OriginalName("CStToStandUp")] CstToStandUp = 5022,
    /// <summary>
    /// 服务端下发从位子上站起到观战位
    /// </summary>
    [pbr::OriginalName("SCtToStandUp")] SctToStandUp = 5023,
    /// <summary>
    ///观战人数
    /// </summary>
    [pbr::OriginalName("SCAudienceCount")] ScaudienceCount = 5024,
    /// <summary>
    /// 请求观战位
    /// </summary>
    [pbr::OriginalName("CSAudienceList")] CsaudienceList = 5025,
    /// <summary>
    /// This is the reply id for CsaudienceList (5025). ScaudienceCount (5024) is a separate id that
    /// carries only the audience count.
    /// </summary>
    [pbr::OriginalName("SCAudienceList")] ScaudienceList = 5026,
    /// <summary>
    /// 请求创建房间
    /// </summary>
    [pbr::OriginalName("CSCreateRoom")] CscreateRoom = 5027,
    /// <summary>
    /// 响应创建房间
    /// </summary>
    [pbr::OriginalName("SCCreateRoom")] SccreateRoom = 5028,
    /// <summary>
    /// 房主修改游戏类型广播
    /// </summary>
    [pbr::OriginalName("SCGameTypeChange")] ScgameTypeChange = 5029,
    /// <summary>
    /// 获取房间信息根据房间号 目的没有给个令牌就无法操作任何事情
    /// </summary>
    [pbr::OriginalName("CSMeteRoomV2")] CsmeteRoomV2 = 5030,
    /// <summary>
    /// 请求坐下V2
    /// </summary>
    [pbr::OriginalName("CSSitDownV2")] CssitDownV2 = 5031,
    /// <summary>
    /// 请求站起V2
    /// </summary>
    [pbr::OriginalName("CSStandUpV2")] CsstandUpV2 = 5032,
    /// <summary>
    /// 请求准备V2
    /// </summary>
    [pbr::OriginalName("CSReadyV2")] CsreadyV2 = 5033,
    /// <summary>
    /// 请求取消准备V2
    /// </summary>
    [pbr::OriginalName("CSUnReadyV2")] CsunReadyV2 = 5034,
    /// <summary>
    /// 请求开始游戏V2
    /// </summary>
    [pbr::OriginalName("CSStartGameV2")] CsstartGameV2 = 5035,
    /// <summary>
    /// 玩家上线V2
    /// </summary>
    [pbr::OriginalName("CSOnConnectV2")] CsonConnectV2 = 5036,
    /// <summary>
    /// 请求拉起任务面板
    /// </summary>
    [pbr::OriginalName("CSFetchTaskData")] CsfetchTaskData = 5037,
    /// <summary>
    /// 向客户端推送拉起任务面板请求的数据
    /// </summary>
    [pbr::OriginalName("SCFetchTaskData")] ScfetchTaskData = 5038,
    /// <summary>
    /// 请求领取任务奖励
    /// </summary>
    [pbr::OriginalName("CSTakeTaskReward")] CstakeTaskReward = 5039,
    /// <summary>
    /// 任务奖励领取结果的响应
    /// </summary>
    [pbr::OriginalName("SCTakeTaskReward")] SctakeTaskReward = 5040,
    /// <summary>
    /// 推送错误提示
    /// </summary>
    [pbr::OriginalName("SCErrorCode")] ScerrorCode = 5041,
    /// <summary>
    /// 广播通知
    /// </summary>
    [pbr::OriginalName("SCServerBroad")] ScserverBroad = 5042,
    /// <summary>
    /// 游戏结束-服务器推送客户端要批量更新一些玩家分数
    /// </summary>
    [pbr::OriginalName("SCGameOverBatchUpdateScore")] ScgameOverBatchUpdateScore = 5050,
    /// <summary>
    /// 梦灵技能使用请求
    /// </summary>
    [pbr::OriginalName("CSDreamSpiritUseSkillRequest")] CsdreamSpiritUseSkillRequest = 5051,
    /// <summary>
    /// 请求战绩信息
    /// </summary>
    [pbr::OriginalName("CSBattleRecordInfoRequest")] CsbattleRecordInfoRequest = 5052,
    /// <summary>
    /// 响应战绩信息
    /// </summary>
    [pbr::OriginalName("SCBattleRecordInfoResponse")] ScbattleRecordInfoResponse = 5053,
    /// <summary>
    /// 请求战绩通过房间id
    /// </summary>
    [pbr::OriginalName("CSBattleRecordById")] CsbattleRecordById = 5054,
    /// <summary>
    /// 响应战绩通过房间id
    /// </summary>
    [pbr::OriginalName("SCBattleRecordById")] ScbattleRecordById = 5055,
    /// <summary>
    /// 请求购买信用分场次
    /// </summary>
    [pbr::OriginalName("CSPlatformBuyCreditScoreReq")] CsplatformBuyCreditScoreReq = 5064,
    /// <summary>
    /// 响应购买解锁信用分场次
    /// </summary>
    [pbr::OriginalName("SCPlatformBuyCreditScoreResp")] ScplatformBuyCreditScoreResp = 5065,
    /// <summary>
    /// 客户端赞美弹窗消息
    /// </summary>
    [pbr::OriginalName("SCShowGoodEffect")] ScshowGoodEffect = 5067,
    /// <summary>
    /// This follows ScshowGoodEffect (5067) as a separate effect id. Clients dispatch the two
    /// independently by number.
    /// </summary>
    [pbr::OriginalName("SCShowEmojiEffect")] ScshowEmojiEffect = 5068,
    /// <summary>
    /// 请求踢人
    /// </summary>
    [pbr::OriginalName("CSKickRequest")] CskickRequest = 5069,
    /// <summary>
    /// 广播踢人
    /// </summary>
    [pbr::OriginalName("SCKickResponse")] SckickResponse = 5070,
    /// <summary>
    /// 进入房间结果
    /// </summary>
    [pbr::OriginalName("SCTWEnterRoomRet")] SctwenterRoomRet = 5100,
    /// <summary>
    /// 下发房间邀请弹窗
    /// </summary>
    [pbr::OriginalName("SCWWRoomInvitation")] ScwwroomInvitation = 5101,
    /// <summary>
    /// 推送快速匹配弹窗
    /// </summary>
    [pbr::OriginalName("SCWWRoomQuickMatch")] ScwwroomQuickMatch = 5102,
    /// <summary>
    /// 服务器广播创角色结果
    /// </summary>
    [pbr::OriginalName("SCWWUserCjBtn")] ScwwuserCjBtn = 5103,
    /// <summary>
    /// 通知客户端被踢了
    /// </summary>
    [pbr::OriginalName("SCKickNotify")] SckickNotify = 5901,
    /// <summary>
    /// 永久模式不计分更新获取下架标识
    /// </summary>
    [pbr::OriginalName("SCPermanentRoomScore")] ScpermanentRoomScore = 5902,
    /// <summary>
    /// 信用分不够
    /// </summary>
    [pbr::OriginalName("SCInsufficientCreditScore")] ScinsufficientCreditScore = 5903,
    /// <summary>
    /// 游戏服到平台
    /// </summary>
    [pbr::OriginalName("SCCDTime")] Sccdtime = 5904,
    /// <summary>
    /// 下发在游戏结算界面要补发的游戏内奖励包
    /// </summary>
    [pbr::OriginalName("SCGameEndShowPackage")] ScgameEndShowPackage = 5905,
    /// <summary>
    /// 下发钻石兑换信用分电甲物大ID
    /// </summary>
    [pbr::OriginalName("SCWWDiamondExCoinID")] ScwwdiamondExCoinId = 5906,
    /// <summary>
    /// 下发抽奖，社区求生，活动说明
    /// </summary>
    [pbr::OriginalName("SCWWShowActivityBtn")] ScwwshowActivityBtn = 5907,
    /// <summary>
    /// 服务器到客户端游戏内道具兑换道具
    /// </summary>
    [pbr::OriginalName("SCWWCoinChangeID")] ScwwcoinChangeId = 5908,
    /// <summary>
    /// 是否需要玩家选区
    /// </summary>
    [pbr::OriginalName("SCWWChangeServer")] ScwwchangeServer = 5909,
    /// <summary>
    /// 服务器返回装扮道具id
    /// </summary>
    [pbr::OriginalName("SCWWPutOnDressID")] ScwwputOnDressId = 5910,
    /// <summary>
    /// 成就结果响应
    /// </summary>
    [pbr::OriginalName("SCWWAchievementResult")] ScwwachievementResult = 5911,
    /// <summary>
    /// 服务器推送档次变化信息
    /// </summary>
    [pbr::OriginalName("SCWWGradingUpdate")] ScwwgradingUpdate = 5912,
    /// <summary>
    /// 服务器推送 玩家赛季在线时长
    /// </summary>
    [pbr::OriginalName("SCTWOnlineID")] SctwonlineId = 5913,
    /// <summary>
    /// 服务器推送刷新任务
    /// </summary>
    [pbr::OriginalName("SCWWRefreshTaskId")] ScwwrefreshTaskId = 5914,
    /// <summary>
    /// 离开玩家坐的位置
    /// </summary>
    [pbr::OriginalName("CSTWLeave")] Cstwleave = 5915,
    /// <summary>
    /// 服务器下发玩家站起来的结果
    /// </summary>
    [pbr::OriginalName("SCWWSitDownRet")] ScwwsitDownRet = 5916,
    /// <summary>
    /// 服务器下发老板信息ID
    /// </summary>
    [pbr::OriginalName("SCWWBossInfoID")] ScwwbossInfoId = 5917,
    /// <summary>
    /// 请求跳转到聊天室
    /// </summary>
    [pbr::OriginalName("CSWWJumpToRoom")] CswwjumpToRoom = 5918,
    /// <summary>
    /// 下发玩家在那个房间和角色相关信息
    /// </summary>
    [pbr::OriginalName("SCWWUserPlayRoleInfo")] ScwwuserPlayRoleInfo = 5919,
    /// <summary>
    /// 战斗开宝箱奖励信息
    /// </summary>
    [pbr::OriginalName("SCGetChestSkill")] ScgetChestSkill = 5920,
    /// <summary>
    /// 服务器推送：禁言
    /// </summary>
    [pbr::OriginalName("SCMuteUser")] ScmuteUser = 5921,
    /// <summary>
    /// 服务端推送：战斗小图标统计信息
    /// </summary>
    [pbr::OriginalName("SCHeadIconMiniText")] ScheadIconMiniText = 5922,
    /// <summary>
    /// json结构的消息
    /// </summary>
    [pbr::OriginalName("SCJsonMessage")] ScjsonMessage = 8000,
    /// <summary>
    /// 请求客户端资源更新
    /// </summary>
    [pbr::OriginalName("CSPlatformVersion")] CsplatformVersion = 6001,
    /// <summary>
    /// This is the reply id for CsplatformVersion (6001). Declaration order has no effect on the
    /// wire, which is why ScjsonMessage (8000) can sit above the 6000 range without changing any
    /// value.
    /// </summary>
    [pbr::OriginalName("SCPlatformVersion")] ScplatformVersion = 6002,
    /// <summary>
    /// 平台心跳-客户端发起
    /// </summary>
    [pbr::OriginalName("CSPlatformHeartbeatRequest")] CsplatformHeartbeatRequest = 10041,
    /// <summary>
    /// This is the reply id for CsplatformHeartbeatRequest (10041). It is separate from the
    /// game-server heartbeat pair Csheartbeat (19) and Scheartbeat (20), so a handler for one
    /// heartbeat does not answer the other.
    /// </summary>
    [pbr::OriginalName("SCPlatformHeartbeatResponse")] ScplatformHeartbeatResponse = 10042,
    /// <summary>
    /// 请求创建队伍ID
    /// </summary>
    [pbr::OriginalName("CSWWBossCreateDeskID")] CswwbossCreateDeskId = 10104,
    /// <summary>
    /// 创建队伍ID回包
    /// </summary>
    [pbr::OriginalName("SCWWBossCreateDeskID")] ScwwbossCreateDeskId = 10105,
    /// <summary>
    /// 判断队伍是否和需求ID合法
    /// </summary>
    [pbr::OriginalName("SCWWBossCreateDeskIDRet")] ScwwbossCreateDeskIdret = 10106,
    /// <summary>
    /// 发送战队任务奖励ID
    /// </summary>
    [pbr::OriginalName("SCWWBossCreateDeskReward")] ScwwbossCreateDeskReward = 10107,
    /// <summary>
    /// 请求检测是打断奖励
    /// </summary>
    [pbr::OriginalName("CSWWBCDGetInterruptRewardTxt")] CswwbcdgetInterruptRewardTxt = 10125,
    /// <summary>
    /// "下发打断奖励文本ID"
    /// </summary>
    [pbr::OriginalName("SCWWBCDGetInterruptRewardTxt")] ScwwbcdgetInterruptRewardTxt = 10126,
    /// <summary>
    /// 客户端发送检测是打断奖励
    /// </summary>
    [pbr::OriginalName("CSWWBCDInterruptReward")] CswwbcdinterruptReward = 10127,
    /// <summary>
    /// 打断奖励检测回包
    /// </summary>
    [pbr::OriginalName("SCWWBCDInterruptReward")] ScwwbcdinterruptReward = 10128,
    /// <summary>
    /// 服务器战队表情被点赞通知ID
    /// </summary>
    [pbr::OriginalName("SCWWBeLikedResult")] ScwwbeLikedResult = 10177,
    /// <summary>
    /// 请求语音队伍邀请好友
    /// </summary>
    [pbr::OriginalName("CSWWRoomAudioTeamInvite")] CswwroomAudioTeamInvite = 30000,
    /// <summary>
    /// 语音队伍邀请好友通知
    /// </summary>
    [pbr::OriginalName("SCWWRoomAudioTeamInvite")] ScwwroomAudioTeamInvite = 30001,
    /// <summary>
    /// 语音队伍响应邀请结果
    /// </summary>
    [pbr::OriginalName("CSWWRoomAudioTeamInviteAnswer")] CswwroomAudioTeamInviteAnswer = 30002,
    /// <summary>
    /// 语音队伍组队状态
    /// </summary>
    [pbr::OriginalName("SCWWRoomAudioTeamStatus")] ScwwroomAudioTeamStatus = 30003,
    /// <summary>
    /// 请求语音队伍解散
    /// </summary>
    [pbr::OriginalName("CSWWRoomAudioTeamDestroy")] CswwroomAudioTeamDestroy = 30004,
    /// <summary>
    /// 语音队伍解散
    /// </summary>
    [pbr::OriginalName("SCWWRoomAudioTeamDestroy")] ScwwroomAudioTeamDestroy = 30005,
    /// <summary>
    /// 房间状态变更
    /// </summary>
    [pbr::OriginalName("SCWWRoomInfoChange")] ScwwroomInfoChange = 30006,
    /// <summary>
    /// 进入聊天室
    /// </summary>
    [pbr::OriginalName("SCWWRoomChatInfo")] ScwwroomChatInfo = 40000,
    /// <summary>
    /// 下发玩家信息
    /// </summary>
    [pbr::OriginalName("SCWWMateInfo")] ScwwmateInfo = 40001,
    /// <summary>
    /// 客户端发起重新进入聊天室
    /// </summary>
    [pbr::OriginalName("CSWWReturnChatroom")] CswwreturnChatroom = 40002,
    /// <summary>
    /// 服务端下发重新进入聊天室返回
    /// </summary>
    [pbr::OriginalName("SCWWReturnChatroom")] ScwwreturnChatroom = 40003,
    /// <summary>
    /// 推送用户打开的界面
    /// </summary>
    [pbr::OriginalName("SCWWRouteTo")] ScwwrouteTo = 40004,
    /// <summary>
    /// 服务器通知玩家匹配到好友
    /// </summary>
    [pbr::OriginalName("SCWWContestMateInfo")] ScwwcontestMateInfo = 40005,
    /// <summary>
    /// 服务器通知客户端匹配开始倒计时
    /// </summary>
    [pbr::OriginalName("SCWWContestMateStart")] ScwwcontestMateStart = 40006,
    /// <summary>
    /// 通知冠军
    /// </summary>
    [pbr::OriginalName("SCWWChampionships")] Scwwchampionships = 40007,
    /// <summary>
    /// 匹配过程中，通知双方玩家进入聊天室
    /// </summary>
    [pbr::OriginalName("SCWWMatchRoomChatInfo")] ScwwmatchRoomChatInfo = 40008,
    /// <summary>
    /// 玩家被晋级
    /// </summary>
    [pbr::OriginalName("SCWWCSPromoted")] Scwwcspromoted = 40009,
    /// <summary>
    /// 客户端发起取消匹配
    /// </summary>
    [pbr::OriginalName("CSWWCancelMate")] CswwcancelMate = 40010,
    /// <summary>
    /// 服务器下发取消匹配结果
    /// </summary>
    [pbr::OriginalName("SCWWCancelMateRet")] ScwwcancelMateRet = 40011,
    /// <summary>
    /// 玩家发起比赛继续的请求
    /// </summary>
    [pbr::OriginalName("CSWWCSContiune")] Cswwcscontiune = 40012,
    /// <summary>
    /// 战星数量变化
    /// </summary>
    [pbr::OriginalName("SCWWFightStarUpdate")] ScwwfightStarUpdate = 40013,
    /// <summary>
    /// 下发战队聊天室详细消息
    /// </summary>
    [pbr::OriginalName("SCWWChatroomWxCodeInfo")] ScwwchatroomWxCodeInfo = 40014,
    /// <summary>
    /// 下发提示文案引导玩家进入下一级娱乐场
    /// </summary>
    [pbr::OriginalName("SCPopupTips")] ScpopupTips = 40015,
    /// <summary>
    /// 弹出赛季提示界面
    /// </summary>
    [pbr::OriginalName("SCNewSeasonPopWindow")] ScnewSeasonPopWindow = 40016,
    /// <summary>
    /// 获取轮数信息回包
    /// </summary>
    [pbr::OriginalName("SCWWMatchRuleInfo")] ScwwmatchRuleInfo = 40017,
    /// <summary>
    /// 客户端版本更新
    /// </summary>
    [pbr::OriginalName("SCWWClientVersionUpdate")] ScwwclientVersionUpdate = 50000,
    /// <summary>
    /// 分享
    /// </summary>
    [pbr::OriginalName("SCGameShare")] ScgameShare = 50100,
    /// <summary>
    /// 分享详细数据
    /// </summary>
    [pbr::OriginalName("SCGameShareInfo")] ScgameShareInfo = 50101,
    /// <summary>
    /// 服务器推送ai按钮开关状态消息侦
    /// </summary>
    [pbr::OriginalName("SCRoomAiButtonShow")] ScroomAiButtonShow = 50200,
    /// <summary>
    /// 服务器推送排位通行证开关状态消息侦
    /// </summary>
    [pbr::OriginalName("SCWWRatingPassportRedDot")] ScwwratingPassportRedDot = 50202,
    /// <summary>
    /// 游戏服->游戏
    /// 查看他人开麦状态信息
    /// </summary>
    [pbr::OriginalName("SCGameOpenMic")] ScgameOpenMic = 50210,
  }

  #endregion


#endregion Designer generated code
