/// <summary>
/// Holds the string keys that name UI events, grouped into regions by feature, so the code that
/// raises an event and the code that listens for it can share one constant instead of retyping
/// text. The members are const, so each value is copied into the using code at compile time and
/// only the value exists at run time. Many values differ from their member names by an added UI_ or
/// WK_ prefix, a dropped word or a letter, so listeners must use the constant, not the name. Every
/// value must stay distinct, or two events would share one key.
/// </summary>
public static class UI_EVENT_TYPE
{
    // Item点击事件标识
    public const string ITEM_CLICK = "ITEM_CLICK";
    // Item数据刷新
    public const string ITEM_UPDATE = "ITEM_UPDATE";

    #region Gift
    /// <summary>
    /// The value adds a UI_ prefix that the member name lacks, so code that builds the key from the
    /// name as text would not match it.
    /// </summary>
    public const string GETBAGLIST_WK = "UI_GETBAGLIST_WK";
    /// <summary>
    /// This value and the next switch to mixed case with an Event_ prefix, while the member names
    /// stay upper case.
    /// </summary>
    public const string EVENT_SEND_GIFT_WK = "Event_SendGift_WK";
    public const string EVENT_SEND_EMOJI_WK = "Event_SendEmoji_WK";

    /// <summary>
    /// Differs from the GETBAGLIST_WK value only by GIVE; mixing the two up sends the refresh to
    /// the other list's listeners.
    /// </summary>
    public const string UI_GETGIVEBAGLIST_WK = "UI_GETGIVEBAGLIST_WK";
    public const string OPENBOXRESETLIST_WK = "OPENBOXRESETLIST_WK";
    public const string SHOW_GIFT_BARRAGE_WK = "SHOW_GIFT_BARRAGE_WK";
    public const string SHOW_FULLSCREEN_GIFT_WK = "SHOW_FULLSCREEN_GIFT_WK";

    /// <summary>
    /// The WK_GIFT_ keys use values equal to their names, with one key per list or action, so each
    /// can be listened to on its own.
    /// </summary>
    public const string WK_GIFT_EmoticonList = "WK_GIFT_EmoticonList";
    public const string WK_GIFT_GiftList = "WK_GIFT_GiftList";
    public const string WK_GIFT_MagicList = "WK_GIFT_MagicList";
    public const string WK_GIFT_BagList = "WK_GIFT_BagList";
    public const string WK_GIFT_MagicRecord = "WK_GIFT_MagicRecord";
    public const string WK_GIFT_OpenGold = "WK_GIFT_OpenGold";
    public const string WK_GIFT_OpenMagic = "WK_GIFT_OpenMagic";
    public const string WK_GIFT_GetGiftInfo = "WK_GIFT_GetGiftInfo";
    public const string WK_GIFT_RequestEmojiList = "WK_GIFT_RequestEmojiList";


    #endregion
    /// <summary>
    /// From here on the values often add a UI_ prefix to the member name, as this one and the room
    /// setting keys below do.
    /// </summary>
    public const string DeluxeUpGradeCoinChoose = "UI_DeluxeUpGradeCoinChoose";


    public const string RefreshRoomSettingInfo = "UI_RefreshRoomSettingInfo";

    public const string PRIVATE_OPEN_MESSAGE = "PRIVATE_OPEN_MESSAGE";

    /// <summary>
    /// Kept apart from RefreshRoomSettingInfo, so a listener for general room setting refreshes is
    /// not run for role head changes.
    /// </summary>
    public const string RefreshRoomSettingRoleHead = "UI_RefreshRoomSettingRoleHead";

    public const string RefreshBaseRoomInfo = "UI_RefreshBaseRoomInfo";

    public const string RefreshFollowRoomState = "UI_RefreshFollowRoomState";

    public const string CoinInsufficientTipConfirm = "UI_CoinInsufficientTipConfirm";

    public const string RefreshSpeakTypeState = "UI_RefreshSpeakTypeState";

    /// <summary>
    /// Here the member name itself starts with UI_, so the value equals the name;
    /// RefreshPlayerViewInfo and RefreshMidPlayerInfo further down are other keys with no prefix.
    /// </summary>
    public const string UI_RefreshPlayerInfo = "UI_RefreshPlayerInfo";

    public const string RefreshTopInfoCoin = "UI_RefreshTopInfoCoin";


    public const string RefreshPlayerViewInfo = "RefreshPlayerViewInfo";

    public const string RefreshSeasonBtn = "RefreshSeasonBtn";

    public const string OpenCommonRoomConfig = "OpenCommonRoomConfig";

    public const string GetRoomBuildTypeId = "GetRoomBuildTypeId";

    public const string WKShopRefreshCoinList = "WKShopRefreshCoinList";
    public const string WKShopBuyCoinSuccess = "WKShopBuyCoinSuccess";


    public const string RefreshPicWallRankList = "RefreshPicWallRankList";

    public const string RefreshPicWallPublicNoticeList = "RefreshPicWallPublicNoticeList";
    public const string RefreshPicWallEventNoticeList = "RefreshPicWallEventNoticeList";
    public const string RefreshPicWallHeightList = "RefreshPicWallHeightList";

    public const string RefreshLuxuryRoomBannerList = "RefreshLuxuryRoomBannerList"; 

    public const string RecordInfoClose = "RecordInfoClose";
    public const string RecordInfoUpdate = "RecordInfoUpdate";

    public const string RecordInfoUIOpen = "RecordInfoUIOpen";

    public const string RecordAnimationUIOpen = "RecordAnimationUIOpen";

    public const string NotifyExitDeluxeRoom = "NotifyExitDeluxeRoom";

    public const string RefreshExitDeluxeRoomState = "RefreshExitDeluxeRoomState";


    public const string Wolf_OnRecvConnect = "Wolf_OnRecvConnect";


    /// <summary>
    /// The four list keys match the four PageType members by name: MemberList, ApplyList,
    /// RoomManager and BlackList.
    /// </summary>
    public const string RefreshMemberList = "RefreshMemberList";
    public const string RefreshApplyList = "RefreshApplyList";
    public const string RefreshRoomManagerList = "RefreshRoomManagerList";

    public const string RefreshBlackList = "RefreshBlackList";

    /// <summary>
    /// Search results and further pages of the black list have keys of their own, apart from the
    /// full RefreshBlackList.
    /// </summary>
    public const string RefreshSearchBlackList = "RefreshSearchBlackList";

    public const string RefreshMoreBlackList = "RefreshMoreBlackList";

    public const string RefreshHasNorMoreState = "RefreshHasNorMoreState";

    public const string RefreshPlayerInfoMemberBtn = "RefreshPlayerInfoMemberBtn";

    public const string RefreshMemberRedDot = "RefreshMemberRedDot";

    public const string RefreshDeluxeRoomInfo = "RefreshDeluxeRoomInfo";

    public const string RefreshRoomManagerNotify = "RefreshRoomManagerNotify";

    public const string OpenDeluxuRoomInfo = "OpenDeluxuRoomInfo";

    /// <summary>
    /// The inherit keys are separate events for getting the member list data, refreshing that list
    /// and its description, a set notification, a heir check refresh and a permanent room
    /// notification.
    /// </summary>
    public const string GetInheritMemberListData = "GetInheritMemberListData";

    public const string RefreshInheritMemberList = "RefreshInheritMemberList";

    public const string RefreshInheritDesc = "RefreshInheritDesc";

    public const string SetInheritPersonNotify = "SetInheritPersonNotify";

    public const string RefreshCheckCanHeir = "RefreshCheckCanHeir";

    public const string InheritancePermanentRoomNotify = "InheritancePermanentRoomNotify";

    public const string SetRoomAchievementNotify = "SetRoomAchievementNotify";

    /// <summary>
    /// The value drops the s of Rewards, so the text PublishRewardsSuccess would not match this
    /// event.
    /// </summary>
    public const string PublishRewardsSuccess = "PublishRewardSuccess";

    public const string BossCreateDeskIDSuccess = "BossCreateDeskIDSuccess";


    /// <summary>
    /// Each deluxe ranking view (room power, star rise, star, member power, room rank) has its own
    /// refresh key, and the room power and star rise lists add a separate Red key.
    /// </summary>
    public const string RefreshDeluxeRoomPowerList = "RefreshDeluxeRoomPowerList";

    public const string RefreshDeluxeRoomPowerRed = "RefreshDeluxeRoomPowerRed";

    public const string RefreshDeluxeStarRiseRank = "RefreshDeluxeStarRiseRank";

    public const string RefreshDeluxeStarRiseRed = "RefreshDeluxeStarRiseRed";

    public const string RefreshDeluxeStarRank = "RefreshDeluxeStarRank";

    public const string RefreshDeluxeMemberPowerList = "RefreshDeluxeMemberPowerList";

    public const string RefreshDeluxeRoomRank = "RefreshDeluxeRoomRank";

    public const string RefreshRoomActivity = "RefreshRoomActivity";

    public const string RefreshDailyTaskRewards = "RefreshDailyTaskRewards";

    public const string RefreshRoomActivityRank = "RefreshRoomActivityRank";

    /// <summary>
    /// The three create room keys split tab, background and type selection into separate events.
    /// </summary>
    public const string CreateRoomTabSelect = "CreateRoomTabSelect";

    public const string CreateRoomBackgroundSelect = "CreateRoomBackgroundSelect";

    public const string CreateRoomTypeSelect = "CreateRoomTypeSelect";

    public const string OpenHelpTips = "OpenHelpTips";


    /// <summary>
    /// The search and follow keys pair a selection event with an info event; the follow group adds
    /// page and search info.
    /// </summary>
    public const string SearchRoomSelect = "SearchRoomSelect";
    public const string SearchRoomInfo = "SearchRoomInfo";

    public const string FollowRoomTabSelect = "FollowRoomTabSelect";
    public const string FollowRoomInfo = "FollowRoomInfo";
    public const string FollowRoomPageInfo = "FollowRoomPageInfo";
    public const string FollowRoomSearchInfo = "FollowRoomSearchInfo";

    /// <summary>
    /// Rooms and Watch each have a Page variant with its own key, while Mine and LuxuryRank have
    /// none.
    /// </summary>
    public const string FollowRoomDataMine = "FollowRoomDataMine";
    public const string FollowRoomDataLuxuryRank = "FollowRoomDataLuxuryRank";
    public const string FollowRoomDataRooms = "FollowRoomDataRooms";
    public const string FollowRoomDataRoomsPage = "FollowRoomDataRoomsPage";
    public const string FollowRoomDataWatch = "FollowRoomDataWatch";
    public const string FollowRoomDataWatchPage = "FollowRoomDataWatchPage";




    public const string ReportReason = "ReportReason";
    public const string ReportReasonSelect = "ReportReasonSelect";

    /// <summary>
    /// The lucky bag keys are distinct per step: item select, lottery, update and new info.
    /// </summary>
    public const string LuckyBagItemSelect = "LuckyBagItemSelect";
    public const string LuckyBagLottery = "LuckyBagLottery";
    public const string LuckyBagUpdate = "LuckyBagUpdate";
    public const string LuckyBagNewInfo = "LuckyBagNewInfo";


    /// <summary>
    /// Change and clear of the enter cooldown are separate keys, so a listener that handles only
    /// changes will not see the clear.
    /// </summary>
    public const string EnterCdTimeChange = "EnterCdTimeChange";
    public const string EnterCdTimeClear = "EnterCdTimeClear";


    /// <summary>
    /// The value says Coin while the member name says Coins, so only the constant matches.
    /// </summary>
    public const string RoomNeedCoinsChange = "RoomNeedCoinChange";


    public const string CoinExchangeConfirm = "CoinExchangeConfirm";

    public const string RefreshDressUp = "RefreshDressUp";

    /// <summary>
    /// Three avatar keys cover the will-load, loaded and failed cases; a listener on AvatarDataLoad
    /// alone is not told about a failure.
    /// </summary>
    public const string AvatarDataLoad = "AvatarDataLoad";
    public const string AvatarDataWillLoad = "AvatarDataWillLoad";
    public const string AvatarDataLoadFailed = "AvatarDataLoadFailed";


    public const string MonthCardInfoUpdate = "MonthCardInfoUpdate";

    public const string SetSelectedRewardSuccess = "SetSelectedRewardSuccess";

    public const string TakeDailyRewardInfo = "TakeDailyRewardInfo";

    public const string SearchUserUpdate = "SearchUserUpdate";

    public const string PayByDiamondSuccess = "PayByDiamondSuccess";


    public const string MonthCardNewInfo = "MonthCardNewInfo";


    public const string MoneyUpdate = "MoneyUpdate";

    public const string DailyTaskRed = "DailyTaskRed";

    /// <summary>
    /// These keys carry no UI_ prefix, unlike RefreshTopInfoCoin and the other room UI keys above.
    /// </summary>
    public const string RefreshMidPlayerInfo = "RefreshMidPlayerInfo";
    public const string RefreshMidButtons = "RefreshMidButtons";
    /// <summary>
    /// ChangeHall_search and ChangeHall_price use a lower-case word after the underscore, and their
    /// values repeat the names exactly, case included.
    /// </summary>
    public const string ChangeHall_search = "ChangeHall_search";

    public const string NotifyChangeHall = "NotifyChangeHall";

    public const string ChangeHall_price = "ChangeHall_price";

    /// <summary>
    /// The value adds a WK_UI_ prefix to the member name.
    /// </summary>
    public const string SET_CHARM = "WK_UI_SET_CHARM";

    /// <summary>
    /// The values add WK_UI_ and end in TEXT rather than MSG, and the welcome one leaves out CHAT,
    /// so the chat constants must be used as written.
    /// </summary>
    public const string CHAT_TEXT_MSG = "WK_UI_CHAT_TEXT";//文字聊天
    public const string CHAT_WELCOME_MSG = "WK_UI_WELCOME_TEXT";



    /// <summary>
    /// The chat expression keys add UI_ to their values, as the gift and room setting keys above
    /// do.
    /// </summary>
    public const string GetChatExpressionMenuInfo = "UI_GetChatExpressionMenuInfo";
    public const string GetChatFavoritesExpressionInfoByChatMsg = "UI_GetChatFavoritesExpressionInfoByChatMsg";
    public const string GetChatExpressionListByChatMsg = "UI_GetChatExpressionListByChatMsg";


    /// <summary>
    /// The value reads UI_InviteCutdownTimeChange, not the member name.
    /// </summary>
    public const string InviteTimeChange = "UI_InviteCutdownTimeChange";//排位ianID页面玩家端倒计时更新
    #region //玩家端赛季通行证

    /// <summary>
    /// HideTopInfo and ShowTopInfo are separate keys inside the season pass region but carry no
    /// SeasonPass_ prefix.
    /// </summary>
    public const string HideTopInfo = "HideTopInfo"; // 隐藏顶部状态信息
    public const string ShowTopInfo = "ShowTopInfo";

    public const string SeasonPass_RefreshView = "SeasonPass_RefreshView";
    public const string SeasonPass_RefreshDailyTaskList = "SeasonPass_RefreshDailyTaskList"; //刷新日常任务列表
    public const string SeasonPass_RefreshSeasonTaskList = "SeasonPass_RefreshSeasonTaskList"; //刷新赛季任务列表
    public const string SeasonPass_RefreshRedPoint = "SeasonPass_RefreshRedPoint";//刷新赛季界面红点
    public const string SeasonPass_GetRecommendPlayers = "SeasonPass_GetRecommendPlayers";//请求推荐好友
    public const string SeasonPass_RefreshRecommendPlayers = "SeasonPass_RefreshRecommendPlayers";//刷新推荐好友

    public const string SeasonPass_RefreshPassportList = "SeasonPass_RefreshPassportList";//刷新通行证列表

    /// <summary>
    /// The value extends SeasonPass_RefreshRedPoint with a suffix; the two are different keys, so
    /// neither triggers the other's listeners.
    /// </summary>
    public const string SeasonPass_RefreshRedPoint_JBSTXZ = "SeasonPass_RefreshRedPoint_JBSTXZ";//刷新买过6的红点
    #endregion

    #region //玩家端三日礼包

    /// <summary>
    /// The ThreeDayPackage_ keys use the region's own prefix, which keeps them apart from
    /// ShopBuyLibaoSucc in the shop region further down.
    /// </summary>
    public const string ThreeDayPackage_BuyLibaoSucc = "ThreeDayPackage_BuyLibaoSucc";//购买礼包成功
    public const string ThreeDayPackage_RefreshRed = "ThreeDayPackage_RefreshRed";//刷新新手礼包红点
    public const string ThreeDayPackage_RefreshView = "ThreeDayPackage_RefreshView";//刷新窗口
    public const string ThreeDayPackage_GetReward = "ThreeDayPackage_GetReward";//购买获取奖励


    #endregion


    #region 线上赛
    /// <summary>
    /// Each match-mode key carries the SaiShi_ prefix of its region, and the values equal the
    /// names.
    /// </summary>
    public const string SaiShi_RefreshMateInfo = "SaiShi_RefreshMateInfo";//匹配模式相关数据
    public const string SaiShi_MatedEnterGame = "SaiShi_MatedEnterGame";//匹配成功，开始倒计时3秒进入房间
    public const string SaiShi_CancelMate = "SaiShi_CancelMate";//取消匹配
    #endregion

    #region 金标赛
    /// <summary>
    /// The JinBiaoSai_ group has the same main view, sign-up, rank and reward keys as the
    /// LangWangSai_ and HaoHuaShengYan_ groups below, each under its own prefix, so the groups
    /// raise different events.
    /// </summary>
    public const string JinBiaoSai_RefreshMainView = "JinBiaoSai_RefreshMainView";//刷新主界面
    public const string JinBiaoSai_SignUpSuccess = "JinBiaoSai_SignUpSuccess";//报名成功
    public const string JinBiaoSai_RefreshRankInfo = "JinBiaoSai_RefreshRankInfo";//刷新排行榜
    public const string JinBiaoSai_GetRewardInfo = "JinBiaoSai_GetRewardInfo";//获取奖励信息
    public const string JinBiaoSai_BuyCreditSucc = "JinBiaoSai_BuyCreditSucc";//购买信誉分成功
    public const string JinBiaoSai_SetMainViewStatus = "JinBiaoSai_SetMainViewStatus";//金标赛刷新到对应模式界面
    public const string JinBiaoSai_CheckShowRevive = "JinBiaoSai_CheckShowRevive";//是否显示复活按钮


    #endregion


    #region 狼王赛
    public const string LangWangSai_RefreshMainView = "LangWangSai_RefreshMainView";//刷新主界面
    public const string LangWangSai_RefreshRankInfo = "LangWangSai_RefreshRankInfo";//刷新排行榜
    public const string LangWangSai_GetRewardInfo = "LangWangSai_GetRewardInfo";//获取奖励信息
    public const string LangWangSai_SetMainViewStatus = "LangWangSai_SetMainViewStatus";//狼王赛刷新到对应模式界面
    public const string LangWangSai_RefreshBottom = "LangWangSai_RefreshBottom";//狼王赛刷新底部数据
    public const string LangWangSai_SignUpSuccess = "LangWangSai_SignUpSuccess";//狼王赛报名成功
    #endregion

    #region 豪华胜演赛
    public const string HaoHuaShengYan_RefreshMainView = "HaoHuaShengYan_RefreshMainView";//刷新主界面
    public const string HaoHuaShengYan_RefreshRankInfo = "HaoHuaShengYan_RefreshRankInfo";//刷新排行榜
    public const string HaoHuaShengYan_GetRewardInfo = "HaoHuaShengYan_GetRewardInfo";//获取奖励信息
    public const string HaoHuaShengYan_RefreshBottom = "HaoHuaShengYan_RefreshBottom";//刷新底部数据
    public const string HaoHuaShengYan_SignUpSuccess = "HaoHuaShengYan_SignUpSuccess";//狼王赛报名成功
    public const string HaoHuaShengYan_RefreshChuZhan = "HaoHuaShengYan_RefreshChuZhan";//狼王赛刷新报名为出战模式
    public const string HaoHuaShengYan_StartGameSuccess = "HaoHuaShengYan_StartGameSuccess";//开始游戏成功

    public const string HaoHuaShengYan_GetMembersInfoSucc = "HaoHuaShengYan_GetMembersInfoSucc";//获取真人昨天和今天数据

    public const string HaoHuaShengYan_ShowJumpTips = "HaoHuaShengYan_ShowJumpTips";//是否显示活动入口小作业
    #endregion


    #region //玩家端星耀荣誉
    public const string SaiShiHonor_GetHonorEnterState = "SaiShiHonor_GetHonorEnterState";//获取入口状态
    public const string SaiShiHonor_RefreshHonorInfo = "SaiShiHonor_RefreshHonorInfo";//刷新列表
    public const string SaiShiHonor_RefreshHonorRank = "SaiShiHonor_RefreshHonorRank";//刷新列表

    #endregion

    #region //狼王回答课程
    /// <summary>
    /// The answer keys have no region prefix and each ends in Success, one separate event per step.
    /// </summary>
    public const string AnswerGetUserCourseModulesSuccess = "AnswerGetUserCourseModulesSuccess"; //获取模块数据列表
    public const string AnswerWitchModuleVideoSuccess = "AnswerWitchModuleVideoSuccess";    //观看了哪个模块的视频
    public const string AnswerGetQRtsSuccess = "AnswerGetQRtsSuccess";                      //获取题目
    public const string AnswerSubmitOneQtSuccess = "AnswerSubmitOneQtSuccess";              //回答了问题
    public const string AnswerGiveUpSuccess = "AnswerGiveUpSuccess";                        //放弃学习
    public const string AnswerCompleteSuccess = "AnswerCompleteSuccess";                    //学完全部的模块了
    #endregion

    #region 创房间邀请
    

    /// <summary>
    /// The value drops the RoomInvite_ prefix that the member name has, while
    /// RoomInvite_GetOnlineStatus below keeps it in its value.
    /// </summary>
    public const string RoomInvite_GetNormalFriendList = "GetNormalFriendList";

    public const string RoomInvite_GetLeaderFriendList = "GetLeaderFriendList";
  
    public const string RoomInvite_GetOnlineStatus = "RoomInvite_GetOnlineStatus";


    #endregion

    #region 进房聊天
    /// <summary>
    /// The GamingPrivateChat keys add UI_ to their values, but the GamingChatReceive keys in this
    /// region do not.
    /// </summary>
    public const string GamingPrivateChatOpenExpressionArea = "UI_GamingPrivateChatOpenExpressionArea";//主界面打开表情区域
    public const string GamingPrivateChatClickInputArea = "UI_GamingPrivateChatClickInputArea";//点击表情外的区域兼关闭表情
    
    public const string GamingPrivateChatChangeTarget = "UI_GamingPrivateChatChangeTarget";//切换对话对象
    
    public const string GamingChatReceivePrivateChat = "GamingChatReceivePrivateChat";//接收私聊消息 通知聊天列表跳转
    
    /// <summary>
    /// Removing and setting the private chat red point use keys in two value styles: this one has
    /// no UI_ prefix, the next one has it.
    /// </summary>
    public const string GamingChatReceiveRemoveChatRedPoint = "GamingChatReceiveRemoveChatRedPoint";//移除主界面私聊红点通知
    public const string GamingPrivateChatSetEnterRedPoint = "UI_GamingPrivateChatSetEnterRedPoint";//设置主界面私聊红点通知
    public const string GamingChatReceivePrivateChatNpc = "GamingChatReceivePrivateChatNpc";//接收npc私聊消息 通知聊天列表跳转


    #endregion

    /// <summary>
    /// Getting and setting the deluxe room join limit have separate success keys.
    /// </summary>
    public const string GetDeluxeRoomJoinLimitSucc = "GetDeluxeRoomJoinLimitSucc";

    public const string SetDeluxeRoomJoinLimitSucc = "SetDeluxeRoomJoinLimitSucc";


    public const string ResetLuxuryRoomClaim = "ResetLuxuryRoomClaim";
    #region //豪华房派遣
    
    /// <summary>
    /// The room member search keys follow the same select and info pair as SearchRoomSelect and
    /// SearchRoomInfo above.
    /// </summary>
    public const string SearchRoomMemberSelect = "SearchRoomMemberSelect";
  
    public const string SearchRoomMemberInfo = "SearchRoomMemberInfo";
    /// <summary>
    /// The LuxuryRoom keys are separate events for dispatch history, dispatch data, store data,
    /// closing the dispatch UI, a join application and a contribution.
    /// </summary>
    public const string LuxuryRoomDispatchHistoryRefresh = "LuxuryRoomDispatchHistoryRefresh";
    public const string LuxuryRoomDispatchDataRefresh = "LuxuryRoomDispatchDataRefresh";
    public const string LuxuryRoomStoreDataRefresh = "LuxuryRoomStoreDataRefresh";
    public const string LuxuryRoomDispatchUiClose = "LuxuryRoomDispatchUiClose";
    public const string LuxuryRoomApplyJoinSuccess = "LuxuryRoomApplyJoinSuccess";
    public const string LuxuryRoomContributionSuccess = "LuxuryRoomContributionSuccess";
    #endregion

    #region 豪华房赛季
    /// <summary>
    /// Only some keys in this region use the LuxurySaiji_ prefix; the rule list, user game info,
    /// personal rank and task info keys have none.
    /// </summary>
    public const string LuxurySaiji_GetSeasonInfo = "LuxurySaiji_GetSeasonInfo";//请求赛季数据，并跳转到赛季界面

    public const string RefreshLuxurySaijiRuleList = "RefreshLuxurySaijiRuleList";
    public const string GetSeasonUserGameInfo = "GetSeasonUserGameInfo";
    public const string RefreshSeasonPersonalRank = "RefreshSeasonPersonalRank";
    public const string RefreshSeasonTaskInfo = "RefreshSeasonTaskInfo";
    public const string LuxurySaiji_OpenLuxuryRoom = "LuxurySaiji_OpenLuxuryRoom";//打开豪华房
    public const string LuxurySaiji_RefreshSaishiInfo = "LuxurySaiji_RefreshSaishiInfo";
    public const string LuxurySaiji_RefreshLuxuryRoom = "LuxurySaiji_RefreshLuxuryRoom";

 
    #endregion
    #region 通用选桌界面
    /// <summary>
    /// The hot list and the full list of the table choosing view refresh through different keys.
    /// </summary>
    public const string RefreshChooseTableHotList = "RefreshChooseTableHotList";


    public const string RefreshChooseTableAllList = "RefreshChooseTableAllList";

    #endregion

    public const string Achievement_RefreshMainView = "Achievement_RefreshMainView"; // 成就刷新界面
    public const string Achievement_GetReward = "Achievement_GetReward";//领取对应奖励
    public const string Achievement_RefreshTopBtn = "Achievement_RefreshTopBtn";// 刷新顶部按钮红点状态
    /// <summary>
    /// The skill, seat and role invite keys share no prefix, and their values equal their names.
    /// </summary>
    public const string PlaySkillSpine = "PlaySkillSpine"; //播放技能特效
    public const string SkillBoxOpen = "SkillBoxOpen";
    public const string MuteSeat = "MuteSeat"; //沉默寡言
    public const string ShowGetSkillSpine = "ShowGetSkillSpine";
    /// <summary>
    /// Showing the role invite response, showing its barrage and clearing that barrage are three
    /// separate keys, so each action reaches only its own listeners.
    /// </summary>
    public const string ShowRoleInviteResponse = "ShowRoleInviteResponse";
    public const string ShowRoleInviteClientBarrage = "ShowRoleInviteClientBarrage";
    public const string ClearRoleInviteClientBarrage = "ClearRoleInviteClientBarrage";

    #region//成长

    /// <summary>
    /// The passport keys split data refreshes (all, Duanwei, types, logic) from the Red refreshes
    /// (toggle and overall) and the gift list.
    /// </summary>
    public const string RefreshPassportData = "RefreshPassportData";

    public const string RefreshPassportDuanweiData = "RefreshPassportDuanweiData";

    public const string RefreshPassportTypesData = "RefreshPassportTypesData";

    public const string RefreshLogicPassportData = "RefreshLogicPassportData";

    public const string RefreshPassportToggleRed = "RefreshPassportToggleRed";

    public const string RefreshPassportRed = "RefreshPassportRed";

    public const string RefreshPassportGiftList = "RefreshPassportGiftList";

    #endregion

    #region 邀请好友

    /// <summary>
    /// The ShareCJ_ keys refresh two lists and report two send results, each as its own event.
    /// </summary>
    public const string ShareCJ_RefreshFriendList = "ShareCJ_RefreshFriendList";

    public const string ShareCJ_SendTencentSuccess = "ShareCJ_SendTencentSuccess";

    public const string ShareCJ_RefreshLuxuryList = "ShareCJ_RefreshLuxuryList";

    public const string ShareCJ_SendImageSuccess = "ShareCJ_SendImageSuccess";

    #endregion

    #region 商城
    /// <summary>
    /// The GetShopGoodsList_ keys refresh three shop lists separately, and purchase and month card
    /// results each have a key of their own.
    /// </summary>
    public const string GetShopGoodsList_RefreshLiBao = "GetShopGoodsList_RefreshLiBao"; //刷新礼包
    public const string GetShopGoodsList_RefreshYueKa = "GetShopGoodsList_RefreshYueKa"; //刷新月卡
    public const string GetShopGoodsList_RefreshItem = "GetShopGoodsList_RefreshItem";//刷新商城列表
    public const string ShopBuyItemSucc_Refresh = "ShopBuyItemSucc_Refresh";
    public const string ShopBuyLibaoSucc = "ShopBuyLibaoSucc";//购买礼包
    public const string ShopBuyMonthCardSucc = "ShopBuyMonthCardSucc";//购买月卡
    public const string ShopRenewMonthCardSucc = "ShopRenewMonthCardSucc";//续费月卡
    public const string ShopGetMonthCardRewardSucc = "ShopGetMonthCardRewardSucc"; //领取月卡
    public const string ShopRefreshRecommendPlayers = "ShopRefreshRecommendPlayers";//刷新推荐看过

    public const string GetCarSvgaDataSuccess = "GetCarSvgaDataSuccess";

    public const string RefreshShopMonthCardRed = "RefreshShopMonthCardRed";

    
    #endregion
    #region 调试
    /// <summary>
    /// DebugTriggerAnim sits in its own region and is the only key there.
    /// </summary>
    public const string DebugTriggerAnim = "DebugTriggerAnim";
    #endregion

    public const string GameNotifyMsgUIOpen = "GameNotifyMsgUIOpen";
    /// <summary>
    /// NowSpeakSeatChangeAfter is a separate key whose value starts with this one's, so a listener
    /// on NowSpeakSeatChange is not run for the After event.
    /// </summary>
    public const string NowSpeakSeatChange = "NowSpeakSeatChange";
    public const string NowSpeakSeatChangeAfter = "NowSpeakSeatChangeAfter";
    
}
