
namespace Selrevio.Const
{
    /// <summary>
    /// 界面通知事件字段
    /// </summary>
    public static class UI_EVENT_TYPE
    {

        /*Module_Chat*/

        public const string GETBAGLIST = "UI_GETBAGLIST";

        /// <summary>
        /// This value has no UI_ prefix, unlike the constants beside it, so listeners must use it
        /// exactly as written. All members are const, so a value change needs every assembly that
        /// uses them rebuilt. Values must also stay distinct, since two constants holding one
        /// string cannot be told apart.
        /// </summary>
        public const string OPENBOXRESETLIST = "OPENBOXRESETLIST";

        /// <summary>
        /// This differs from GETBAGLIST only by GIVE, and the two strings must stay distinct.
        /// </summary>
        public const string GETGIVEBAGLIST = "UI_GETGIVEBAGLIST";

        /// <summary>
        /// 拍卖礼物刷新
        /// </summary>
        public const string AUC_REFRENSH_GIFT = "UI_AUC_REFRENSH_GIFT";


        /// <summary>
        /// 设置魅力值
        /// </summary>
        public const string SET_CHARM = "UI_SET_CHARM";

        /// <summary>
        /// 聊天室  - 进入房间消息
        /// </summary>
        public const string CHAT_ENTER_MSG = "UI_CHAT_ENTER";

        /// <summary>
        /// 聊天室  - 进入房间消息
        /// </summary>
        public const string CHAT_ENTER_MSG_SVGA = "CHAT_ENTER_MSG_SVGA";

        /// <summary>
        /// 聊天室  - 文字消息
        /// </summary>
        public const string CHAT_TEXT_MSG = "UI_CHAT_TEXT";

        /// <summary>
        /// 聊天室  - 图片消息
        /// </summary>
        public const string CHAT_IMAGE_MSG = "UI_CHAT_IMAGE";

        /// <summary>
        /// 聊天室 - 欢迎消息
        /// </summary>
        public const string CHAT_WELCOME_MSG = "UI_CHAT_WELCOME_MSG";

        /// <summary>
        /// 聊天室 - 聊天点歌
        /// </summary>
        public const string CHAT_ORDERSONG_MSG = "UI_CHAT_ORDERSONG_MSG";

        /// <summary>
        /// 聊天室 - 聊天红包飘屏消息
        /// </summary>
        public const string CHAT_LUCKYMONEY_MSG = "UI_CHAT_LUCKYMONEY_MSG";

        /// <summary>
        /// 聊天室 - 聊天红包告白
        /// </summary>
        public const string CHAT_CONFESSION_MSG = "UI_CHAT_CONFESSION";

        /// <summary>
        /// 聊天室 - 聊天室红包雨消息
        /// </summary>
        public const string CHATROOM_LUCKYMONEY_RAIN = "UI_CHATROOM_LUCKYMONEY_RAIN";


        /// <summary>
        /// 聊天室 - 聊天上麦消息
        /// </summary>
        public const string CHAT_UP_WHEAT_MSG = "UI_CHAT_UP_WHEAT";

        /// <summary>
        /// 聊天室 - 聊天下麦消息
        /// </summary>
        public const string CHAT_DOWN_WHEAT_MSG = "UI_CHAT_DOWN_WHEAT";

        /// <summary>
        /// 聊天室 - 弹幕
        /// </summary>
        public const string SHOW_GIFT_BARRAGE = "SHOW_GIFT_BARRAGE";

        /// <summary>
        /// 聊天室 - 全屏礼物
        /// </summary>
        public const string SHOW_FULLSCREEN_GIFT = "SHOW_FULLSCREEN_GIFT";

        /// <summary>
        /// 聊天室  - 收到礼物
        /// </summary>
        public const string ON_GIFT_RECEIVE = "ON_GIFT_RECEIVE";

        /// <summary>
        /// 聊天室 - 送礼物动画
        /// </summary>
        public const string DO_GIFT_TO_OTHER_ANIM = "DO_GIFT_TO_OTHER_ANIM";

        /// <summary>
        /// 聊天室 - 聊天送礼物消息
        /// </summary>
        public const string CHAT_GIFT_TO_OTHER_MSG = "UI_CHAT_GIFT_TO_OTHER";

        /// <summary>
        /// 聊天室 - 送给自己的礼物消息
        /// </summary>
        public const string CHAT_GIFT_TO_SELF_MSG = "UI_CHAT_GIFT_TO_SELF";

        /// <summary>
        /// 聊天室 - 创建组队房间消息
        /// </summary>
        public const string CHAT_CREATE_TEAM_MSG = "UI_CHAT_CREATE_TEAM";
        /// <summary>
        /// 聊天室 - 一起带你
        /// </summary>
        public const string CHAT_WOLF_INVATE_MSG = "CHAT_WOLF_INVATE_MSG";

        /// <summary>
        /// 麦上表情文字
        /// </summary>
        public const string SEND_EXPRESSION_TO_WHEAT = "UI_SEND_EXPRESSION_TO_WHEAT";

        /// <summary>
        /// This differs from SEND_EXPRESSION_TO_WHEAT only by TEXT_, and it is a separate event.
        /// </summary>
        public const string SEND_TEXT_EXPRESSION_TO_WHEAT = "UI_SEND_TEXT_EXPRESSION_TO_WHEAT";

        /// <summary>
        /// 打开全麦表情浮窗
        /// </summary>
        public const string OPEN_ALL_WHEAT_EXPRESSION_FLOAT = "UI_OPEN_ALL_WHEAT_EXPRESSION_FLOAT";

        /// <summary>
        /// 私聊红点
        /// </summary>
        public const string Refresh_ROOM_PRIVATE_CHAT_RED_DOT = "UI_Refresh_ROOM_PRIVATE_CHAT_RED_DOT";

        /// <summary>
        /// 私聊消息列表
        /// </summary>
        public const string Refresh_ROOM_PRIVATE_CHAT_MSGLIST = "UI_Refresh_ROOM_PRIVATE_CHAT_MSGLIST";

        /// <summary>
        /// 聊天 - 宠物礼物兑换
        /// </summary>
        public const string CHAT_PET_EXCHANGE_GIFT = "UI_HAT_PET_EXCHANGE_GIFT";

        /// <summary>
        /// 组队房房间信息列表更新
        /// </summary>
        public const string CHAT_UPDATE_TEAMLIST = "UI_CHAT_UPDATE_TEAMLIST";

        /// <summary>
        /// 组队房房间信息详情更新
        /// </summary>
        public const string CHAT_UPDATE_TEAMLISTONE = "UI_CHAT_UPDATE_TEAMLISTONE";

        /// <summary>
        /// 组队房组队房人员变动
        /// </summary>
        public const string CHAT_UPDATE_TEAM_USERS = "UI_CHAT_UPDATE_TEAM_USERS";

        /// <summary>
        /// 组队房房人员变动 left-文字变化、right-麦序变化
        /// </summary>
        public const string CHAT_TEAM_USERS_CHANGE = "UI_CHATE_TEAM_USERS_CHANGE";

        /// <summary>
        /// 组队房创建成功关闭创建房界面并且进入房间
        /// </summary>
        public const string CHAT_CLOSE_CREATE = "UI_CHAT_CLOSE_TEAM_CREATE";

        /// <summary>
        /// 组队房销毁
        /// </summary>
        public const string CHAT_DESTROY_OR_LEAVE_TEAM = "UI_CHATE_DESTORY_OR_LEAVE_TEAM";

        /// <summary>
        /// 刷新个人信息
        /// </summary>
        public const string RefreshUserInfo = "UI_RefreshUserInfo";

        /// <summary>
        /// 刷新房间列表
        /// </summary>
        public const string RefreshChatRoomList = "UI_RefreshChatRoomList";

        /*Module_Home*/
        /// <summary>
        /// 刷新首页轮播图
        /// </summary>
        public const string GetAppNav = "UI_GetAppNav";

        /// <summary>
        /// 更新首页导航栏
        /// </summary>
        public const string GetAppNavV4 = "UI_GetAppNavV4";

        /// <summary>
        /// 刷新类型数据
        /// </summary>
        public const string GetAppNavRoomList = "UI_GetAppNavRoomList";

        /// <summary>
        /// 全屏错误界面加载失败点击
        /// </summary>
        public const string FullScreenLoadFailClick = "UI_FullScreenLoadFailClick";

        /// <summary>
        /// 获取头像挂件红点
        /// </summary>
        public const string GetAvatarRedPoint = "GetAvatarRedPoint";

        /*Module_Mine*/
        /// <summary>
        /// 刷新我的页面信息
        /// </summary>
        public const string GetMyUserInfo = "UI_GetMyUserInfo";

        /// <summary>
        /// 刷新个性装扮的红点
        /// </summary>
        public const string RefreshMyPersonalDressRedDot = "UI_RefreshMyPersonalDressRedDot";

        /*Module_Search*/
        /// <summary>
        /// 刷新搜索推荐页
        /// </summary>
        public const string GetSearchRecommendInfo = "UI_GetSearchRecommendInfo";


        /*Module_Game*/
        /// <summary>
        /// 游戏打开
        /// </summary>
        public const string UI_GAME_START = "UI_GAME_START";

        /// <summary>
        /// 游戏关闭
        /// </summary>
        public const string UI_GAME_CLOSE = "UI_GAME_CLOSE";


        /// <summary>
        /// 刷新消息列表
        /// </summary>
        public const string RefreshSysMessage = "UI_RefreshSysMessage";

        /// <summary>
        /// 刷新消息总数
        /// </summary>
        public const string RefreshTotalMessageRedDot = "UI_RefreshTotalMessageRedDot";

        /// <summary>
        /// 关注/取消关注
        /// </summary>
        public const string RefreshAttentState = "UI_RefreshAttentState";

        /// <summary>
        /// 取消删除/举报操作
        /// </summary>
        public const string RefreshMessageDeleteCancel = "UI_RefreshMessageDeleteCancel";

        /// <summary>
        /// 删除操作
        /// </summary>
        public const string RefreshMessageDelete = "UI_RefreshMessageDelete";


        /// <summary>
        /// 刷新拉黑状态
        /// </summary>
        public const string RefreshBlackState = "UI_RefreshBlackState__";


        /// <summary>
        /// 刷新通告状态
        /// </summary>
        public const string RefreshAnnouncement = "UI_RefreshAnnouncement ";

        /// <summary>
        /// 获取商品首页v2数据
        /// </summary>
        public const string ShopIndexV2 = "UI_ShopIndexV2";

        /// <summary>
        /// 礼物导航栏数据
        /// </summary>
        public const string ShopGetNavList = "UI_ShopGetNavList";

        /// <summary>
        /// buy success
        /// </summary>
        public const string ShopBuySuccess = "UI_ShopBuySuccess";

        /// <summary>
        /// 刷新礼物购买弹窗
        /// </summary>
        public const string ShopRefreshBuyPopUp = "UI_ShopRefreshBuyPopUp";

        /// <summary>
        /// 执行页面刷新
        /// </summary>
        public const string ShopRefreshViewByType = "UI_ShopRefreshViewByType";

        /// <summary>
        /// 金币列表执行刷新
        /// </summary>
        public const string ShopRefreshCoinList = "UI_ShopRefreshCoinList";

        /// <summary>
        ///  获取送礼对象列表
        /// </summary>
        public const string ShopGetFriendList = "UI_ShopGetFriendList";


        /// <summary>
        /// 商城购买弹窗
        /// </summary>
        public const string ShopGetInfoV2 = "UI_ShopGetInfoV2";

        /// <summary>
        /// 按类型搜索用户
        /// </summary>
        public const string ShopSearchUserByType = "UI_ShopSearchUserByType";

        /// <summary>
        /// 购买礼包成功
        /// </summary>
        public const string ShopBuyPackSuccess = "UI_ShopBuyPackSuccess";


        /// <summary>
        /// 购买礼包成功
        /// </summary>
        public const string ShopBuyMoneyPackSuccess = "UI_ShopBuyMoneyPackSuccess";

        /// <summary>
        /// 商店道具穿戴成功
        /// </summary>
        public const string ShopWearSuccess = "UI_ShopWearSuccess";

        /// <summary>
        /// The value follows the UI_ plus member-name pattern used by most shop events here.
        /// </summary>
        public const string ShopRefreshRecommend = "UI_ShopRefreshRecommend";

        /// <summary>
        /// 通知麦位数据发生变化
        /// </summary>
        public const string NotifyWheatData = "UI_NotifyWheatData";
        /// <summary>
        /// 通知坐骑数据发生变化
        /// </summary>
        public const string NotifyMountData = "UI_NotifyMountData";

        /// <summary>
        /// 刷新聊天设置
        /// </summary>
        public const string MsgSettingSwitchState = "UI_MsgSettingSwitchState";
        /// <summary>
        /// 踢人
        /// </summary>
        public const string MsgKickOutTip = "UI_MsgKickOutTip";

        /// <summary>
        /// The value is UI_ followed by the member name, like most constants in this class.
        /// </summary>
        public const string GetWKRoomInfo = "UI_GetWKRoomInfo";

       

        /// <summary>
        /// 点歌台 - 刷新歌单状态
        /// </summary>
        public const string SONGROOM_SONG_STATE = "UI_SR_SongState";

        /// <summary>
        /// 点歌台 - 更新曲库（上一首、下一首、置顶、删除）
        /// </summary>
        public const string UPDATE_MUSIC_LIB = "UI_UpdateMusicLibrary";

        /// <summary>
        /// 点歌台 - 更新进度
        /// </summary>
        public const string UPDATE_MUSIC_PROGRESS = "UI_UpdateMusicProgress";

        /// <summary>
        /// 点歌台 -更新歌手音量
        /// </summary>
        public const string UPDATE_SINGER_VOLUME = "UI_UpdateSingerVolume";

        /// <summary>
        /// 本地麦克风禁麦状态
        /// </summary>
        public const string LOCAL_MUTE_STATE = "UI_LOCAL_MUTE_STATE";

        /// <summary>
        /// 远端麦克风禁麦状态
        /// </summary>
        public const string REMOTE_MUTE_STATE = "UI_REMOTE_MUTE_STATE";

        /// <summary>
        /// 歌单功能开启后允许点歌台是否可用
        /// </summary>
        public const string SONG_ROOM_MSG_117_STATE = "SONG_ROOM_MSG_117_STATE";

        /// <summary>
        /// 歌单中添加歌曲
        /// </summary>
        public const string SONG_ROOM_MSG_117_ADD_SONG = "SONG_ROOM_MSG_117_ADD_SONG";

        // 歌单中删除歌曲
        public const string SONG_ROOM_MSG_117_DELETE_SONG = "SONG_ROOM_MSG_117_DELETE_SONG";

        // 下一首歌
        public const string SONG_ROOM_MSG_117_NEXT_SONG = "SONG_ROOM_MSG_117_NEXT_SONG";
        
        // 声纹状态
        public const string SONG_ROOM_MSG_117_VOICE_PRINT = "SONG_ROOM_MSG_117_VOICE_PRITE";
        
        // 歌曲准备
        public const string SONG_ROOM_MSG_117_DOWNLOAD = "SONG_ROOM_MSG_117_DOWNLOAD";
        
        // 乐曲打分开关
        public const string SONG_ROOM_MSG_117_SCORE_SWITCH = "SONG_ROOM_MSG_117_SWITCH";
        
        // 原唱播放
        public const string SONG_ROOM_MSG_117_ORIGINAL_SWITCH = "SONG_ROOM_MSG_117_ORIGINAL_SWITCH";
        
        // 乐曲分数
        public const string SONG_ROOM_MSG_117_SCORE= "SONG_ROOM_MSG_117_SCORE";
        
        // 下载进度
        public const string SONG_DOWN_LOAD_PROGRESS= "SONG_DOWN_LOAD_PROGRESS";
        


        // 用户加入了系统频道
        public const string ON_USER_JOINED_CHANNEL = "ON_USER_JOINED_CHANNEL";
        
        // 歌词播放状态
        public const string SONG_PLAYER_STATE_CHANGE = "SONG_PLAYER_STATE_CHANGE";

        /// <summary>
        /// 合唱舞台状态
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_STAGE = "CHORUS_ROOM_MSG_108_STAGE";

        /// <summary>
        /// 房间成员发生变更
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_USER_LIST = "CHORUS_ROOM_MSG_108_USER_LIST";

        /// <summary>
        /// 歌词演唱状态
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_PERFECT = "CHORUS_ROOM_MSG_108_PERFECT";

        /// <summary>
        /// 合唱麦克风状态
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_VOLUME = "CHORUS_ROOM_MSG_108_VOLUME";

        /// <summary>
        /// 合唱累计分数
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_SCORE = "CHORUS_ROOM_MSG_108_SCORE";

        /// <summary>
        /// 同步房间最新排名
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_RANK = "CHORUS_ROOM_MSG_108_RANK";
        /// <summary>
        /// 游戏互动拍手
        /// </summary>
        public const string CHORUS_ROOM_MSG_108_HAND_CLAP = "CHORUS_ROOM_MSG_108_HAND_CLAP";
        
        // 歌曲准备
        public const string CHORUS_ROOM_MSG_108_DOWNLOAD = "CHORUS_ROOM_MSG_108_DOWNLOAD";


        /// <summary>
        /// 合唱房间成员列表发生变更
        /// </summary>
        public const string CHORUS_ROOM_REFRESH_USER_LIST = "CHORUS_ROOM_REFRESH_USER_LIST";



        /// <summary>
        /// 合唱房间麦克风数据发生变更
        /// </summary>
        public const string CHORUS_ROOM_REFRESH_VOLUME = "CHORUS_ROOM_REFRESH_VOLUME";



        /// <summary>
        /// 合唱房间点歌列表发生变更
        /// </summary>
        public const string CHORUS_ROOM_REFRESH_ORDER_NUM = "CHORUS_ROOM_REFRESH_ORDER_NUM";


        /// <summary>
        /// 合唱房间总成绩发生变化
        /// </summary>
        public const string CHORUS_ROOM_REFRESH_ORDER_SCORE = "CHORUS_ROOM_REFRESH_ORDER_SCORE";



        /// <summary>
        /// 合唱歌词演唱状态
        /// </summary>
        public const string CHORUS_ROOM_PERFECT = "CHORUS_ROOM_PERFECT";




        /// <summary>
        /// 获取聊天房表情附带面板相关信息
        /// </summary>
        public const string GetChatExpressionMenuInfo = "UI_GetChatExpressionMenuInfo";

        /// <summary>
        /// 获取聊天房表情收藏界面相应信息
        /// </summary>
        public const string GetChatFavoritesExpressionInfo = "UI_GetChatFavoritesExpressionInfo";

        /// <summary>
        /// 获取聊天房表情相关信息
        /// </summary>
        public const string GetChatExpressionListByChatMsg = "UI_GetChatExpressionListByChatMsg";


        /// <summary>
        /// 获取装扮信息
        /// </summary>
        public const string GetGiftDressListData = "UI_GetGiftDressListData";

        /// <summary>
        /// 送礼装扮 弹幕
        /// </summary>
        public const string GiveGiftDressMsgData = "UI_GiveGiftDressMsgData";

        /// <summary>
        /// 弹幕装扮列表数量
        /// </summary>
        public const string RefreshDressBtnShowOrHide = "UI_RefreshDressBtnShowOrHide";

        /// <summary>
        /// 宠物扭蛋
        /// </summary>
        public const string RefreshPetLottery = "UI_PetLottery";

        /// <summary>
        /// 宠物信息
        /// </summary>
        public const string RefreshPetInfo = "UI_RefreshPetInfo";

        /// <summary>
        /// 打开宠物改名页
        /// </summary>
        public const string OpenPetRenamePage = "UI_OpenPetRenamePage";

        /// <summary>
        /// 刷新宠物界面
        /// </summary>
        public const string RefreshPetView = "UI_RefreshPetView";

        /// <summary>
        /// 宠物弹窗支付页
        /// </summary>
        public const string PetConfirmPay = "UI_PetConfirmPay";

        /// <summary>
        /// 宠物召唤
        /// </summary>
        public const string RefreshPetCall = "UI_RefreshPetCall";

        /// <summary>
        /// 宠物合力支付弹窗
        /// </summary>
        public const string PetConfirmCrowPay = "UI_PetConfirmCrowPay";
        
        /// <summary>
        /// 刷新我的宠物榜信息
        /// </summary>
        public const string PetRefreshMyRank = "UI_PetRefreshMyRank";
        
        /// <summary>
        /// 刷新宠物榜信息
        /// </summary>
        public const string PetRefreshRank = "UI_PetRefreshRank";
        
        /// <summary>
        /// 刷新宠物喂养列表
        /// </summary>
        public const string PetRefreshFeedList = "UI_PetRefreshFeedList";
        
        /// <summary>
        /// 宠物喂养弹窗支付页
        /// </summary>
        public const string PetFeedConfirm = "UI_PetFeedConfirm";
        
        /// <summary>
        /// 刷新房间内宠物信息
        /// </summary>
        public const string RefreshChatRoomPetInfo = "UI_RefreshChatRoomPetInfo";
        
        /// <summary>
        /// 刷新宠物礼物兑换弹窗信息
        /// </summary>
        public const string PetRefreshExchangeList="UI_PetRefreshExchangeList";
        /// <summary>
        /// 宠物明星闪烁
        /// </summary>
        public const string PetShowRoomStar = "UI_PetShowRoomStar";
        
        /// <summary>
        /// 刷新合力进度宝箱信息
        /// </summary>
        public const string PetRefreshCrowdPay = "UI_RefreshCrowdPay";


        /// <summary>
        /// 拿到收藏表情信息
        /// </summary>
        public const string NotifyGetFavoriteExpression = "UI_NotifyGetFavoriteExpression";
        
        /// <summary>
        /// 拿起系统键盘
        /// </summary>
        public const string PullUpNativeKeyBoard = "UI_PullUpNativeKeyBoard";

        /// <summary>
        /// 根据uid获取昵称
        /// </summary>
        public const string GetNickNameByUid = "UI_GetNickNameByUid";

        /// <summary>
        /// 刷新表情面板
        /// </summary>
        public const string RefreshExpressionMenu = "UI_RefreshExpressionMenu";

        /// <summary>
        /// 指令传送
        /// </summary>
        public const string CheckChatV4 = "UI_CheckChatV4";

        /// <summary>
        /// 游戏更新
        /// </summary>
        public const string OnRoomGameStageUpdate = "UI_OnRoomGameStageUpdate";

        /// <summary>
        /// 房间登录信息
        /// </summary>
        public const string OnRoomLogin = "UI_OnRoomLogin";

        /// <summary>
        /// 判断是否是踩雷主播
        /// </summary>
        public const string OnGetPunishmentPower = "UI_OnGetPunishmentPower";

        /// <summary>
        /// 获取红包
        /// </summary>
        public const string OnGetTruthGameRedPackage = "UI_OnGetTruthGameRedPackage";

        /// <summary>
        /// 全民游戏 - 游戏状态变更
        /// </summary>
        public const string OnRoomGameNationalStageUpdate = "UI_OnRoomGameNationalStageUpdate";

        /// <summary>
        /// 全民游戏 - 游戏数据变更
        /// </summary>
        public const string OnRoomGameNationalData = "UI_OnRoomGameNationalData";

        /// <summary>
        /// 全民游戏 - 获取狼人杀游戏需要的信息
        /// </summary>
        public const string OnRoomGameNationalHuntInfo = "UI_OnRoomGameNationalHuntInfo";

        /// <summary>
        /// 全民游戏 - 当前游戏总数据变更
        /// </summary>
        public const string OnRoomGameNationalHuntData = "UI_OnRoomGameNationalHuntData";

        /// <summary>
        /// 拔河打开
        /// </summary>
        public const string OnTugOfWarOpen = "UI_OnTugOfWarOpen";

        /// <summary>
        /// 主播烙印
        /// </summary>
        public const string OnOpenBrandWindow = "UI_OnOpenBrandWindow";
        /// <summary>
        /// This is paired with OnOpenBrandWindow, and the summary above covers both.
        /// </summary>
        public const string OnCloseBrandWindow = "UI_OnCloseBrandWindow";

        /// <summary>
        /// 打开/隐藏 恋爱树 H5页面
        /// </summary>
        public const string OnHideLoveTreeWebView = "UI_OnHideLoveTreeWebView";
        /// <summary>
        /// This is paired with OnHideLoveTreeWebView, and the summary above covers both showing and
        /// hiding.
        /// </summary>
        public const string OnShowLoveTreeWebView = "UI_OnShowLoveTreeWebView";

        /*Module_Square*/

        /// <summary>
        /// 获取广场帖子可选标签
        /// </summary>
        public const string GetSquarePostLabels = "UI_GetSquarePostLabels";


        /// <summary>
        /// 获取帖子评论表情列表
        /// </summary>
        public const string GetEmotion = "UI_GetEmotion";

        /// <summary>
        /// 点击广场表情选中
        /// </summary>
        public const string SendEmojiExpression = "UI_SendEmojiExpression";
        
        /// <summary>
        /// 准备上传数据-本地资源转aliyunOss资源
        /// </summary>
        public const string SendMediaDataToSquarePost = "UI_SendMediaDataToSquarePost";

        /// <summary>
        /// 通知客户端图片选择完成
        /// </summary>
        public const string NotifyChoosePicToSquarePost = "UI_NotifyChoosePicToSquarePost";
        
        /// <summary>
        /// 通知客户端视频选择完成
        /// </summary>
        public const string NotifyChooseVideoToSquarePost = "UI_NotifyChooseVideoToSquarePost";
        
        /// <summary>
        /// 上传阿里云资源成功
        /// </summary>
        public const string AliYunOssPostSuccess = "UI_AliYunOssPostSuccess";

        /// <summary>
        /// 刷新广场标签详情数据
        /// </summary>
        public const string RefreshSquareLabelDetail = "UI_RefreshSquareLabelDetail";

        /// <summary>
        /// 刷新标签页
        /// </summary>
        public const string RefreshSquarePostLabelTabs = "UI_RefreshSquarePostLabelTabs";


        /// <summary>
        /// 刷新当前标签页的数据加载
        /// </summary>
        public const string RefreshSquareLabelDataLoadState = "UI_RefreshSquareLabelDataLoadState";

        /// <summary>
        /// 刷新广场标签页面的底部网页重新加载
        /// </summary>
        public const string RefreshSquareLabelDataReLoadState = "UI_RefreshSquareLabelDataReLoadState";
        

        /// <summary>
        /// 通知保存灵感数据已发出
        /// </summary>
        public const string NotifySavePostSuccessToSquarePost = "UI_NotifySavePostSuccessToSquarePost";

        /// <summary>
        /// 通知进度条加载
        /// </summary>
        public const string NotifyPostProgressShowOrHide = "UI_NotifyPostProgressShow";

    }

}
