/*
 * Builds, when the type is first initialized, the absolute HTTPS endpoint strings the hall client
 * requests, and exposes them as public static strings grouped by feature. A development flag read
 * through AppConst.IS_DEV picks test hosts: the private suffix becomes "-test" and is spliced in
 * after the host label, so yapi.selrevio.example becomes yapi-test.selrevio.example. Most
 * endpoints join one of the domain fields to a path, and many carry positional {0}, {1} slots that
 * the caller fills before sending. The domain fields are read while other static fields
 * initialize, so they must stay above every field built from them.
 */
namespace Selrevio.Const
{
    /// <summary>
    /// Every member is static and there is no instance state. Apart from the three
    /// expression-bodied properties, every member is a field computed once during type
    /// initialization. If AppConst.IS_DEV can change while the program runs, only suffix, testLogin
    /// and wkApiDomain2 follow it; every field keeps the host it was first composed with.
    /// </summary>
    public static class LE_API_Hall
    {
        private static string suffix => AppConst.IS_DEV ? "-test" : "";
        /// <summary>
        /// Unlike the suffix-based hosts, this switches between two different host names rather
        /// than appending "-test". As a property it is evaluated on each read, but GetWKRoomInfo
        /// and CreateWKRoom are fields, so they capture whichever host was current at
        /// initialization. GetGameTeamBuildInfo uses wkApiDomain with the same /buildRoom/getInfoV2
        /// path, so the two room-info URLs can point at different servers.
        /// </summary>
        public static string wkApiDomain2 => AppConst.IS_DEV ? "https://game-api-test.selrevio.example" : "https://game-api-u3d.selrevio.example";
        /// <summary>
        /// C# runs static field initializers in textual order, so only fields declared below this
        /// one see its finished value. If a field that concatenates this domain were placed above
        /// it, the field would read null. Concatenation treats null as empty, so the result would
        /// be a bare relative path such as "/buildRoom/getInfoV2" and no error would be raised.
        /// </summary>
        public static string wkApiDomain = "https://wk-api" + suffix + ".selrevio.example";
        /// <summary>
        /// Base for a large share of the endpoints below. Because it is a public, writable field, a
        /// later assignment changes only this field. GET_GAMEDATA and the other URLs already built
        /// from it keep the host they were composed with during initialization.
        /// </summary>
        public static string yapiDomain = "https://yapi" + suffix + ".selrevio.example";
        public static string papiDomain = "https://papi" + suffix + ".selrevio.example";
        /// <summary>
        /// Used by GET_ORDERLIST, the publish list and the gamesource canJoinRoomV2 and runGame
        /// checks. It follows the same suffix rule as the other service hosts.
        /// </summary>
        public static string ylocalDomain = "https://ylocal" + suffix + ".selrevio.example";
        /// <summary>
        /// Carries room activity, gift-wall, confession-task and chatroom star endpoints. It is a
        /// different host from the activity-api host, which the KTV reporting and chorus URLs write
        /// out inline with the same suffix.
        /// </summary>
        public static string activityDomain = "https://activity" + suffix + ".selrevio.example";
        /// <summary>
        /// Holds the same string as PostClientDomain below. GetUserGroup reads this lower-case
        /// field, while the square post and comment endpoints read the upper-case one. A run-time
        /// change to one field is not seen by users of the other.
        /// </summary>
        public static string postClientDomain = "https://post-client" + suffix + ".selrevio.example";
        public static string uSelrevioDomain = "https://u" + suffix + ".selrevio.example";
        /// <summary>
        /// Only LoveTreeBaseUrl is built on this host in this class, where it forms the web page
        /// address opened from the client.
        /// </summary>
        public static string yDomain = "https://y" + suffix + ".selrevio.example";
        /// <summary>
        /// Mirrors AppConst.IS_DEV. The open, passport and user login hosts below write their test
        /// marker inline through this property rather than through suffix. Their switch therefore
        /// sits apart from the one used by the service domains, though today both read the same
        /// flag.
        /// </summary>
        private static bool testLogin => AppConst.IS_DEV;
        /// <summary>
        /// Same value as postClientDomain above. The square endpoints SquareSavePost through
        /// SquareCommentSaveComment are all built on this field, so it must stay declared above
        /// them.
        /// </summary>
        public static string PostClientDomain = "https://post-client" + suffix + ".selrevio.example";
        public static string PostDomain = "https://post" + suffix + ".selrevio.example";
        
        /// <summary>
        /// 第三方登录回调地址
        /// </summary>
        public static string OAUTH = "https://open" + (testLogin ? "-test" : "") + ".selrevio.example/api/umeng/callback.ashx";
        
        //登录--------------------------------------
        /// <summary>
        /// 获取加盐码
        /// </summary>
        public static string REQUEST_CODE = "https://passport" + (testLogin ? "-test" : "") + ".selrevio.example/Auth/requestCode?format=json";

        /// <summary>
        /// 获取加密码
        /// </summary>
        public static string GET_KEY = "https://passport" + (testLogin ? "-test" : "") + ".selrevio.example/Auth/getKey?format=json";

        /// <summary>
        /// 登录
        /// </summary>
        public static string GET_KEY_LOGIN = "https://user" + (testLogin ? "-test" : "") + ".selrevio.example/api/method/getpkey";

        /// <summary>
        /// 短信登录
        /// </summary>
        public static string SMS_LOGIN = "https://user" + (testLogin ? "-test" : "") + ".selrevio.example/api/method/smslogin";

        /// <summary>
        /// 更新信息
        /// </summary>
        public static string UPDATE_INFO = "https://apk.selrevio.example/app/game/update.json";

        /// <summary>
        /// 上传图片
        /// </summary>
        public static string UPLOAD_IMG = "https://yapi.selrevio.example/User/uploadImage?format=json";

        public static string GET_GAMEDATA = yapiDomain + "/match/getGameData?format=json&game_id={0}&platformid={1}";

        /// <summary>
        /// Takes three slots in the order type, accountid, platformid. Unlike most entries, it
        /// carries no format=json parameter, so it relies on the server's default response format.
        /// </summary>
        public static string LOL_DATA_REPORT = yapiDomain + "/match/report?type={0}&accountid={1}&platformid={2}";

        /// <summary>
        /// Same string as GetNewTeamTips further down. Both resolve to yapiDomain +
        /// "/api/getTips?format=json".
        /// </summary>
        public static string API_GET_TIPS = yapiDomain + "/api/getTips?format=json";

        /// <summary>
        /// Written with a fixed host and no suffix, so development builds reach the same host as
        /// production.
        /// </summary>
        public static string GET_OSS_TOKEN = "https://lolrep.selrevio.example/api/sts";

        /// <summary>
        /// Also on a fixed host that ignores the development flag. The platform=dotnet query value
        /// is part of the constant.
        /// </summary>
        public static string CRASH_REPORT = "https://app.selrevio.example/Entrance/crashreport/?platform=dotnet";

        /// <summary>
        /// The apiver=3 version parameter is baked in. Any room-specific parameters must be
        /// appended after format=json.
        /// </summary>
        public static string GET_ROOM_INFO = papiDomain + "/Agora/appv2info?apiver=3&format=json";

        /// <summary>
        /// The apiver=2 and platform=3 values are fixed in the string. A caller needing other
        /// values has to build its own URL rather than add a duplicate key.
        /// </summary>
        public static string GIFT_BOX_GIFT_LIST = papiDomain + "/Teacher/giftLists?format=json&apiver=2&platform=3";

        /// <summary>
        /// The mode=2 filter is fixed. The rest of the request is appended by the caller.
        /// </summary>
        public static string GIFT_HAVE_GIFT_LIST = papiDomain + "/Teacher/haveGift?format=json&mode=2";

        /// <summary>
        /// Resolves to the same URL as ChatroomMidPageQuick. GangUpGetTypeFleet differs only in the
        /// case of "gamesource" in its path.
        /// </summary>
        public static string UserMainHomePage = yapiDomain + "/Gamesource/getTypeFleet?format=json";

        /// <summary>
        /// Single slot for teacher_id. Any other parameters are appended after the formatted
        /// string.
        /// </summary>
        public static string CheckNamingV1 = yapiDomain + "/Teacher/checkNamingV1?format=json&teacher_id={0}";

        /// <summary>
        /// The ids={0} slot takes one pre-built string that is inserted verbatim; the format step
        /// adds no separators or escaping.
        /// </summary>
        public static string CancelNamingV1 = yapiDomain + "/Teacher/cancelNamingV1?format=json&ids={0}";

        /// <summary>
        /// The content={1} value goes into the query unescaped. Text containing "&amp;", "#" or
        /// spaces must be URL-encoded before formatting, or it will cut the parameter short. The
        /// ids={0} slot behaves as in CancelNamingV1.
        /// </summary>
        public static string SetNamingV1 = yapiDomain + "/Teacher/setNamingV1?format=json&ids={0}&content={1}";

        /// <summary>
        /// Uses the papi host. GET_ONLINE_USERINFO hits the same Chatroom route in lower case and
        /// adds requestfrom=addChannelUsers.
        /// </summary>
        public static string GET_USER_INFO = papiDomain + "/Chatroom/getUserInfo?format=json";

        /// <summary>
        /// Parameterless apart from format=json; the user being looked up is supplied by the
        /// caller's appended parameters.
        /// </summary>
        public static string GET_USER_CARD = yapiDomain + "/Activity/getUserCard?format=json";

        /// <summary>
        /// Sits on the userinvite route next to SEND_GAME_INVITE's sendInvite. This variant targets
        /// sendWheatInvite.
        /// </summary>
        public static string SEND_WHEAT_INVITE = yapiDomain + "/userinvite/sendWheatInvite?format=json";

        public static string AGORA_BAN = uSelrevioDomain + "/Agora/ban?format=json";

        /// <summary>
        /// Shares host and route prefix with AGORA_BAN. Only the final path segment differs.
        /// </summary>
        public static string AGORA_KICKING = uSelrevioDomain + "/Agora/kicking?format=json";

        /// <summary>
        /// Uses the yapi host. MyUserIndexInfo reaches the same /User/indexInfo path on the papi
        /// host with extra fixed parameters, so the two are not interchangeable.
        /// </summary>
        public static string IndexInfo = yapiDomain + "/User/indexInfo?format=json";

        /// <summary>
        /// Ends in "?" so callers append bare key=value pairs. For example, appending "cid=5" gives
        /// ".../Chatroom/giftCidRank?cid=5". This string is identical to GET_GIFT_RANK below.
        /// </summary>
        public static string GET_GIFT_RANK_WITH_ID = yapiDomain + "/Chatroom/giftCidRank?";

        /// <summary>
        /// Identical value to GET_GIFT_RANK_WITH_ID. It also ends in "?" and expects the query to
        /// be appended.
        /// </summary>
        public static string GET_GIFT_RANK = yapiDomain + "/Chatroom/giftCidRank?";

        /// <summary>
        /// Like the other "?"-terminated entries, it has no format parameter. The caller must add
        /// one if the JSON form is wanted.
        /// </summary>
        public static string GET_HOME_RANK = yapiDomain + "/Playteach/getPayRank?";

        /// <summary>
        /// Plain yapi endpoint with only format=json; no slots to fill.
        /// </summary>
        public static string GET_YOUTH = yapiDomain + "/User/getYouth?format=json";

        /// <summary>
        /// Sits on papi's Card route, next to CardSet. This one checks and CardSet sets.
        /// </summary>
        public static string GET_CARD_CHECK = papiDomain + "/Card/check?format=json";

        /// <summary>
        /// Carries fixed balance=1, place=1 and is3d=1 flags alongside format=json. Repeating any
        /// of them when appending would send the key twice.
        /// </summary>
        public static string GET_IOS_RECHARGE = yapiDomain + "/Recharge/payinfo?balance=1&format=json&place=1&is3d=1";

        /// <summary>
        /// Second recharge variant on a different Recharge route. Unlike GET_IOS_RECHARGE, it has
        /// no fixed flags.
        /// </summary>
        public static string GET_IOS_RECHARGE_V2 = yapiDomain + "/Recharge/getActivityData?format=json";

        /// <summary>
        /// Android recharge goes through the Diamond route, while both iOS variants use Recharge.
        /// </summary>
        public static string GET_ANDROID_RECHARGE = yapiDomain + "/Diamond/payinfo?format=json";

        /// <summary>
        /// Same path as ChatroomMidPageActivity but with fixed is_activity, nav_id and tagid
        /// filters. Use the mid-page form when different filters are needed.
        /// </summary>
        public static string GET_ACTIVITY_LIST = papiDomain + "/chatroom/getActivityList?format=json&is_activity=1&nav_id=1&tagid=356";

        /// <summary>
        /// Ends in "?" for an appended query, like GET_HOME_RANK on the same Playteach route.
        /// </summary>
        public static string GET_HOME_GIFT_RANK = yapiDomain + "/Playteach/getGiftRank?";

        /// <summary>
        /// Ends in "?" so the caller supplies the whole query, including any format parameter.
        /// </summary>
        public static string GET_ONLINE_UID = yapiDomain + "/Chatroom/getChatUserList?";

        //-------------------------------------------

        #region 个性装扮数据

        /// <summary>
        /// 个性装扮——形象
        /// </summary>
        public static string PersonalDressList = yapiDomain + "/user/getUserWearAttr?format=json&apiver=2";
        /// <summary>
        /// 个性装扮——frame/热词/swf
        /// </summary>
        public static string PersonalDressWear = yapiDomain + "/user/wear?format=json";

        /// <summary>
        /// 检查娱加认证情况
        /// </summary>
        public static string GETARRAINCARDAUTHSTATE = yapiDomain + "/gamesource/checkUserCert?format=json";

        /// <summary>
        /// 活动管理界面
        /// </summary>
        public static string Activitymanagement = yapiDomain + "/Activitymanagement/activity?format=json";

        /// <summary>
        /// 设置用户头像使用4<c>headimage</c>，或者imageId5
        /// </summary>
        public static string setUserImage = yapiDomain + "/user/setUserImage?format=json&sex={0}&imageId={1}";
        /// <summary>
        /// 个性装扮——renewWear 续费
        /// </summary>
        public static string PersonalDressRenewWear = yapiDomain + "/diamond/chatAttr?format=json";
        #endregion

        #region HOST数据

        /// <summary>
        /// 足迹列表
        /// </summary>
        public static string GET_FOOTLIST = papiDomain + "/User/footprintList?format=json&page=1&limit=20";

        /// <summary>
        /// Same route as GET_FOOTLIST but without its fixed page=1&amp;limit=20. Paging is appended
        /// by the caller, for example "&amp;page=2&amp;limit=20".
        /// </summary>
        public static string GET_FOOTLISTPAGE = papiDomain + "/User/footprintList?format=json";

        /// <summary>
        /// 清除全部足迹
        /// </summary>
        public static string CLEAR_FOOTLIST = papiDomain + "/User/footprintDel?format=json";

        /// <summary>
        /// 新大厅房间列表
        /// </summary>
        public static string GetRoomList = papiDomain + "/chatroom/getAppNewListV3?tagid=1&apiver=13&position=2&list_style=1";

        /// <summary>
        /// 选房间外的麦上表情列表
        /// </summary>
        public static string GET_ALL_WHEAT_EMOJI_LIST = yapiDomain + "/chatroom/getAllWheatEmojiList?format=json&cid={0}";
        /// <summary>
        /// 房间使用快捷表情
        /// </summary>
        public static string DO_ALL_WHEAT_EMOJI = yapiDomain + "/chatroom/doAllWheatEmoji?format=json&cid={0}&emojiId={1}";

        /// <summary>
        /// One slot for cid. Formatting with 42 gives
        /// ".../gamesource/reconnect?format=json&amp;cid=42".
        /// </summary>
        public static string WK_Reconnect = yapiDomain + "/gamesource/reconnect?format=json&cid={0}";
        /// <summary>
        /// 在线用户
        /// </summary>
        public static string GET_ONLINE_USERINFO = papiDomain + "/Chatroom/getuserinfo?requestfrom=addChannelUsers";
        #endregion

        #region 魔法卡

        /// <summary>
        /// 获取魔法卡池
        /// </summary>
        public static string GET_Gift_INFO = papiDomain + "/TreasureV3/getInfo?";
        /// <summary>
        /// 购买单次魔法卡
        /// </summary>
        public static string Buy_Magic = papiDomain + "/TreasureV3/buy?format=json&pay_sure=0";
        /// <summary>
        /// 开启钻石魔法卡
        /// </summary>
        public static string Open_Gold = papiDomain + "/TreasureV3/gold?format=json&pay_sure=0";
        /// <summary>
        /// 魔法卡记录接口
        /// </summary>
        public static string Get_Magic_Record = papiDomain + "/TreasureV3/getRecord?format=json&page=1&step=100";
        /// <summary>
        /// Grouped with the magic-card endpoints, but it uses the Teacher route on the papi host
        /// rather than TreasureV3.
        /// </summary>
        public static string GET_MONEY = papiDomain + "/Teacher/getMoney?format=json";

        #endregion

        #region 老师信息 礼物 抽奖

        /// <summary>
        /// 老师的魔法卡接口&&怎么提升可提现
        /// </summary>
        public static string HowToUpLevel = yapiDomain + "/events/popup?type=7";

        /// <summary>
        /// Two slots, filled in the order uid then id. Passing them reversed produces a
        /// valid-looking URL with the values swapped.
        /// </summary>
        public static string Get_TEACHER_MAININFO = yapiDomain + "/Teacher/getMainInfo?format=json&uid={0}&id={1}";

        /// <summary>
        /// One of three entries on papi's /Diamond/giftMore route. This one fixes question_gift=0,
        /// an empty question=, open=0 and remind=1. DIAMON_GIFT instead fixes pay_confirm=1, and
        /// GiftMore adds cid={0}&amp;truth_gift=1.
        /// </summary>
        public static string SEND_GIFT = papiDomain + "/Diamond/giftMore?format=json&question_gift=0&question=&open=0&remind=1";

        /// <summary>
        /// Targets the older Treasure route, not TreasureV3. It fixes question_gift=1 where
        /// SEND_GIFT fixes 0.
        /// </summary>
        public static string BUY_GIFT = papiDomain + "/Treasure/buy?format=json&question_gift=1&question=&open=0";

        /// <summary>
        /// Same route as SEND_GIFT. Its only fixed flag is pay_confirm=1, with format=json placed
        /// after it.
        /// </summary>
        public static string DIAMON_GIFT = papiDomain + "/Diamond/giftMore?pay_confirm=1&format=json";

        /// <summary>
        /// Teacher route on papi with question_gift=0 fixed. There are no slots.
        /// </summary>
        public static string GIVE_GIFT = papiDomain + "/Teacher/giveGift?format=json&question_gift=0";

        #endregion

        /// <summary>
        /// 房间点歌列表
        /// </summary>
        public static string GET_ORDERLIST = ylocalDomain + "/Chatroom/getOrderList";

        /// <summary>
        /// 房间活动
        /// </summary>
        public static string GET_ROOMACTIVITY = activityDomain + "/Activitymanagement/activity?from=1&format=json";

        /// <summary>
        /// 发送表情
        /// </summary>
        public static string PlayFaceAfterSend = yapiDomain + "/playface/afterSend?format=json&img_id={0}&cid={1}&type_id={2}";

        /// <summary>
        /// 交易记录(充值提现)
        /// </summary>
        public static string TransactionRecordList = yapiDomain + "/Order/payRecordV2?format=json";


        /// <summary>
        /// 获取表情包选项卡
        /// </summary>
        public static string GetExpressionTypeMenu = yapiDomain + "/playface/showmenu?newVersion=2";

        /// <summary>
        /// 获取表情列表
        /// </summary>
        public static string GetExpressionList = yapiDomain + "/playface/getlistbytype?type_id={0}";
        /// <summary>
        /// 获取收藏表情列表
        /// </summary>
        public static string GetExpressionFavoritesList = yapiDomain + "/playface/getlist?page={0}";


        #region 创建车队
        /// <summary>
        /// 创建车队获取的数据
        /// </summary>
        public static string GetCreateTeamInfo = papiDomain + "/Chatroom/getPublishInfoV4?format=jsonp&cid={0}";
        /// <summary>
        /// 娱币入场
        /// </summary>
        public static string GetWelcomeFleetPayInfo = papiDomain + "/chatroom/getWelcomeFleetPayInfo?format=json";
        /// <summary>
        /// 开车
        /// </summary>
        public static string RunFleet = papiDomain + "/Chatroom/runFleet?&format=json";
        /// <summary>
        /// 获取管理的房间（频道）<c>WKChannelItem</c>
        /// </summary>
        public static string GetChannelInfo = yapiDomain + "/Chatroom/getCid?";
        #endregion


        #region 王者相关-通过车队查询房间数据
        /// <summary>
        /// 通过车队查询房间数据
        /// </summary>
        public static string GetGameTeamBuildInfo = wkApiDomain + "/buildRoom/getInfoV2";
        /// <summary>
        /// 在车房发起游戏
        /// </summary>
        public static string ChatroomCheckPublish = papiDomain + "/Chatroom/checkPublish?format=json";
        #endregion

        #region 游戏相关
        /// <summary>
        /// 顶牌子
        /// </summary>
        public static string CardSet = papiDomain + "/Card/set?format=json";

        /// <summary>
        /// Three slots in order: cid, port, type. All must be supplied, because each appears in the
        /// query.
        /// </summary>
        public static string DismissSmallRoom = papiDomain + "/Chatroom/dismiss?format=json&cid={0}&port={1}&type={2}";
        #endregion
        #region 组队相关
        /// <summary>
        /// 通过车队id获取房间信息
        /// </summary>
        public static string InviteTeam = papiDomain + "/Chatroom/fleetInvite?fid={0}&format=json";
        /// <summary>
        /// 创建车队
        /// </summary>
        public static string AddFleet = yapiDomain + "/Fleet/add?format=json";
        #endregion
        #region 唱趴相关
        /// <summary>
        /// 获取唱趴自己的连接
        /// </summary>
        public static string GetCheckSongRoomUrl = papiDomain + "/Chatroom/checkSongRoom?format=jsonp&cid={0}&tcid={1}";
        /// <summary>
        /// 荧素达获取 访问荧素达的token
        /// </summary>
        public static string YinsudaGetToken = yapiDomain + "/yinsuda/getUserToken?format=json";
        /// <summary>
        /// 荧速达获取歌曲
        /// </summary>
        public static string YinsudaGetSongList = yapiDomain + "/yinsuda/getSongList?format=json";
        /// <summary>
        /// 荧速达获取所有标签
        /// </summary>
        public static string YinsudaGetTags = yapiDomain + "/yinsuda/tags?format=json";
        /// <summary>
        /// 荧速达搜索
        /// </summary>
        public static string YinsudaSearchSong = yapiDomain + "/yinsuda/searchSong?format=json";
        /// <summary>
        /// 获取房间中的所有歌曲和歌手
        /// </summary>
        public static string GetAllSongAndSingerInRoom = yapiDomain + "/song/all?format=json";
        /// <summary>
        /// 点歌
        /// </summary>
        public static string OrderSong = yapiDomain + "/song/order?format=json";
        /// <summary>
        /// 切歌
        /// </summary>
        public static string AgoraSetSongPlay = papiDomain + "/Agora/setSongPlay?format=json";
        /// <summary>
        /// 当坑打卡检查
        /// </summary>
        public static string CheckClockIn = papiDomain + "/Chatroom/checkClockIn?format=json";
        /// <summary>
        /// 当坑打卡
        /// </summary>
        public static string ClockIn = papiDomain + "/Chatroom/clockIn?format=json";

        /// <summary>
        /// 上传歌曲战绩
        /// </summary>
        public static string UploadSongRecord = yapiDomain + "/Chatroom/uploadSongRecord?format=json";
        #endregion
        #region 背景音乐
        /// <summary>
        /// 获取背景音乐
        /// </summary>
        public static string GetWorkBgm = yapiDomain + "/bgm/getWorkBgm?format=json";

        /// <summary>
        /// 换背景音乐
        /// </summary>
        public static string SetWorkBgm = yapiDomain + "/bgm/setWorkBgm?format=json";

        /// <summary>
        /// 获取选项卡列表
        /// </summary>
        public static string GetRecommendAndCustomTabs = yapiDomain + "/bgm/getRecommendAndCustomTabs?format=json";

        /// <summary>
        /// 获取推荐和自定义选项卡的歌曲
        /// </summary>
        public static string GetRecommendAndCustomTabSongs = yapiDomain + "/bgm/getRecommendAndCustomTabSongs?format=json";

        /// <summary>
        /// 获取歌单列表
        /// </summary>
        public static string GetPlaylist = yapiDomain + "/bgm/getPlaylist?format=json";

        /// <summary>
        /// 歌单详情
        /// </summary>
        public static string GetPlaylistDetail = yapiDomain + "/bgm/getPlaylistDetail?format=json";

        /// <summary>
        /// 获取歌曲分类标签
        /// </summary>
        public static string GetSongTags = yapiDomain + "/bgm/getSongTags?format=json";

        /// <summary>
        /// 保存用户选择的歌曲标签
        /// </summary>
        public static string SetSongTagsUser = yapiDomain + "/bgm/setSongTagsUser?format=json";

        /// <summary>
        /// 获取推荐歌曲
        /// </summary>
        public static string GetRecommendSongs = yapiDomain + "/bgm/getRecommendSongs?format=json";

        /// <summary>
        /// 根据歌曲的类型获取歌曲
        /// </summary>
        public static string GetSongTypeList = yapiDomain + "/bgm/getSongTypeList?format=json";

        /// <summary>
        /// 根据歌曲的分类获取歌曲
        /// </summary>
        public static string GetSongListByType = yapiDomain + "/bgm/getSongListByType?format=json";

        /// <summary>
        /// 获取歌曲的分类
        /// </summary>
        public static string GetSongListByTypeWithName = yapiDomain + "/bgm/getSongListByTypeWithName?format=json";

        /// <summary>
        /// 根据关键词检索歌曲
        /// </summary>
        public static string Search = yapiDomain + "/bgm/search?format=json";

        /// <summary>
        /// 修改歌单的名称
        /// </summary>
        public static string RenamePlaylist = yapiDomain + "/bgm/renamePlaylist?format=json";

        /// <summary>
        /// 创建歌单
        /// </summary>
        public static string CreatePlaylist = yapiDomain + "/bgm/createPlaylist?format=json";

        /// <summary>
        /// 删除歌单
        /// </summary>
        public static string DelPlaylist = yapiDomain + "/bgm/delPlaylist?format=json";

        /// <summary>
        /// 歌单加歌
        /// </summary>
        public static string AddSongToPlaylist = yapiDomain + "/bgm/addSongToPlaylist?format=json";

        /// <summary>
        /// 删除歌单中的歌曲
        /// </summary>
        public static string DelSongInPlaylist = yapiDomain + "/bgm/delSongInPlaylist?format=json";

        /// <summary>
        /// 喜欢某一首歌曲
        /// </summary>
        public static string AddFavor = yapiDomain + "/HotSongs/addFavor?format=json";

        /// <summary>
        /// 取消喜欢某歌曲
        /// </summary>
        public static string CancelFavor = yapiDomain + "/HotSongs/cancelFavor?format=json";

        /// <summary>
        /// 获取随机热门歌曲6条
        /// </summary>
        public static string GetRandomHotSongs = yapiDomain + "/HotSongs/getRandomHotSongs?format=json";
        /// <summary>
        /// 点赞列表
        /// </summary>
        public static string GetFavorSongs = yapiDomain + "/HotSongs/getFavorSongs?format=json";
        #endregion




        #region 首页
        #region 组队相关
        /// <summary>
        /// 检查用户是否可以发消息  过滤信息
        ///    uid: 目标用户ID
        ///    content: 需要检测的信息内容
        ///    is_trading: 是否发布交易信息 1：是 0：否
        /// </summary>
        public static string MsgFilterUrl = yapiDomain + "/Check/imAuthV3?format=json";
        /// <summary>
        /// 组队获取tab
        /// </summary>
        public static string GangUpTWgetNavList = papiDomain + "/chatroomtw/getNavList?format=json";
        /// <summary>
        /// 组队获取队伍列表
        /// </summary>
        public static string GangUpGetList = yapiDomain + "/fleetlist/getFleetList?format=json";
        /// <summary>
        /// 组队获取活动列表
        /// </summary>
        public static string GangUpGetActivityList = papiDomain + "/chatroomtw/getActivityList?format=json";
        /// <summary>
        /// 组队获取自己已经在的游戏车房信息
        /// </summary>
        public static string GangUpGetSelfGameList = yapiDomain + "/Chatroom/getRoomList?format=json";
        /// <summary>
        /// 组队游戏类型
        /// </summary>
        public static string GangUpGameTypeList = yapiDomain + "/Gamesource/gameTypeList?format=json&dataTypeid=2&apiver=2";
        /// <summary>
        /// 组队获取队伍信息
        /// </summary>
        public static string GangUpFindTeamInfo = yapiDomain + "/fleetlist/findTeamInfo?format=json";
        /// <summary>
        /// 一键组队推荐
        /// </summary>
        public static string GangUpGetTypeFleet = yapiDomain + "/gamesource/getTypeFleet?format=json";
        #endregion


        #region wa协议 域名解析URL
        /// <summary>
        /// 获取首页导航
        /// </summary>
        public static string ChatroomTWGetIndexV1 = papiDomain + "/chatroomtw/getIndexV1?format=json";
        /// <summary>
        /// 首页tab 具体内页
        /// </summary>
        public static string ChatroomTWMidPageDetail = papiDomain + "/chatroomtw/getAppNavMiddleDetail?format=json&apiver=1";
        #region 中间页
        /// <summary>
        /// The mid-page entries 519 to 525 carry only format=json, so every filter comes from the
        /// caller.
        /// </summary>
        public static string ChatroomMidPageBanner = papiDomain + "/chatroomtw/getBannerMiddle?format=json";
        /// <summary>
        /// Same path as GetRoomList, but without its fixed tagid, apiver, position and list_style
        /// values, and with format=json added.
        /// </summary>
        public static string ChatroomMidPageHall = papiDomain + "/chatroom/getAppNewListV3?format=json";
        /// <summary>
        /// Unfiltered counterpart of GET_ACTIVITY_LIST on the same chatroom route.
        /// </summary>
        public static string ChatroomMidPageActivity = papiDomain + "/chatroom/getActivityList?format=json";
        /// <summary>
        /// One of two mid-page entries on the yapi host rather than papi. This one targets the Live
        /// route.
        /// </summary>
        public static string ChatroomMidPageGangUp = yapiDomain + "/Live/appIndex?format=json";
        /// <summary>
        /// Resolves to the same string as UserMainHomePage.
        /// </summary>
        public static string ChatroomMidPageQuick = yapiDomain + "/Gamesource/getTypeFleet?format=json";
        /// <summary>
        /// Returns through papi's chatroomtw route, like the banner and song-room mid-page entries.
        /// </summary>
        public static string ChatroomMidPageSinger = papiDomain + "/chatroomtw/getSingerList?format=json";
        /// <summary>
        /// Sibling of ChatroomMidPageSinger on the same chatroomtw route prefix.
        /// </summary>
        public static string ChatroomMidPageChangjianMy = papiDomain + "/chatroomtw/getMySongRoomList?format=json";

        #endregion


        /// <summary>
        /// 获取首页新增ab导航接口 输入参数 ,设置参数 id=0
        ///                    获取下级导航接口 输入参数 ,设置参数 id=
        /// </summary>
        public static string GetIndexNavData = papiDomain + "/chatroomtwj/getIndexNavData?format=json&id={0}";

        /// <summary>
        /// 获取首页所有Tabs 不传参
        /// </summary>
        public static string GetAppNav = papiDomain + "/chatroomtw/getAppNav?format=json";

        /// <summary>
        /// 获取首页所有Tabs（有tagid,typeid数据）
        /// </summary>
        public static string GetAppNavNew = papiDomain + "/chatroomtw/getAppNavMiddle?format=json&apiver=2";

        /// <summary>
        /// 添加关注
        /// </summary>
        public static string AddAttention = yapiDomain + "/Attention/add?format=json&teacherid={0}";

        /// <summary>
        /// 取消关注
        /// </summary>
        public static string CancelAttention = yapiDomain + "/Attention/cencel?format=json&teacherid={0}";

        /// <summary>
        /// 投诉页面
        /// </summary>
        public static string Complaint = yapiDomain + "/Compliant/report?format=json&content={0}&tagid={1}&typeid={2}&vid={3}&images={4}&cid={5}";

        /// <summary>
        /// 拉黑
        /// </summary>
        public static string SetBlack = uSelrevioDomain + "/Netease/setBlack?format=json&uid={0}&typeid={1}";

        /// <summary>
        /// 这里 获取用户信息的 我们这边把他当成了 个人中心的统一接口 当接入了就不再需要其他接口了
        /// </summary>
        public static string MyUserIndexInfo = papiDomain + "/User/indexInfo?format=json&type=app&app=android&price99=1&apiver=2";

        /// <summary>
        /// 获取 我的列表
        /// </summary>
        public static string MyList = yapiDomain + "/home/myList";

        #region 搜索

        #region 搜索接口

        /// <summary>
        /// 输入指定内容
        /// </summary>
        public static string SearchRecommendInfo = yapiDomain + "/search/home?format=json";

        /// <summary>
        /// 搜索标签
        /// </summary>
        public static string SearchLabels = yapiDomain + "/search/labels?format=json&kw={0}";

        /// <summary>
        /// 搜索首页 广场
        /// </summary>
        public static string SearchByType = yapiDomain + "/search/byType?format=json&kw={0}&type=4&page=1";

        /// <summary>
        /// 搜索 用户
        /// </summary>
        public static string SearchUserByType = yapiDomain + "/search/byType?format=json&kw={0}&type=3&page=1";

        /// <summary>
        /// 搜索 所有
        /// </summary>
        public static string SearchAll = yapiDomain + "/search/all?format=json&kw={0}";

        /// <summary>
        /// 搜索某项
        /// </summary>
        public static string SearchByTypes = yapiDomain + "/search/byType?format=json&kw={0}&type={1}&page={2}";

        #endregion

        #endregion
        #endregion
        #endregion

        #region  我的wk方法

        /// <summary>
        /// 一键组队加入语音车的接口  队伍加入游戏
        /// </summary>
        public static string GetChannelFid = papiDomain + "/Chatroom/getChannelFid?format=json&fid={0}";
        /// <summary>
        /// 通过车队scorefleetid获取游戏信息
        /// </summary>
        public static string CheckScoreFleet = yapiDomain + "/Chatroom/checkScoreFleet?format=json&fid={0}";
        /// <summary>
        /// 车房消息回溯接口（频道消息）
        /// </summary>
        public static string GetChatV2 = yapiDomain + "/chat/getChatv2?format=json&limit=3&cid={0}";
        /// <summary>
        /// 自己发车时，获取自己可以发布的游戏队伍，及判断能否进入发布队伍，满足直接进入，不满足强制要求离组干队伍
        /// </summary>
        public static string GetWKRoomList = yapiDomain + "/Chatroom/getKillList?format=json&token=YOUR_API_TOKEN&cid={0}";
        /// <summary>
        /// 组队列表
        /// </summary>
        public static string GetTeamListData = ylocalDomain + "/chat/getPublishList?cache=1&cid={0}&format=json&&token=YOUR_API_TOKEN";
        /// <summary>
        /// 检测游戏可不可以进入
        /// </summary>
        public static string GetWKCanJointData = ylocalDomain + "/gamesource/canJoinRoomV2?format=json&position=room&cid={0}&fid={1}";
        /// <summary>
        /// 执行组队、车队发布检测接口
        /// </summary>
        public static string GetWKCanJointData_New = ylocalDomain + "/gamesource/runGame?format=json&";
        /// <summary>
        /// 组队搜索页面
        /// </summary>
        public static string GangUpRunGame = ylocalDomain + "/gamesource/runGame?format=json&gameType=1&navid={0}&gameArea={1}";

        /// <summary>
        /// 获取wk组队检测 15，和车房格式相同
        /// </summary>
        public static string GangGetWKRunGameCheck = ylocalDomain + "/gamesource/runGame?format=json&cid={0}&fid={1}&gameType={2}&gameArea={3}";
        #endregion

        #region 商城专用

        /// <summary>
        /// 商城获取导航
        /// </summary>
        public static string ShopGetNavList = yapiDomain + "/shop/getNavList?format=json";

        /// <summary>
        /// 获取商城首页数据
        /// </summary>
        public static string ShopIndexV2 = yapiDomain + "/shop/indexV2?format=json";

        /// <summary>
        /// 商城获取某导航下物品
        /// </summary>
        public static string ShopIndexByTypeV2 = yapiDomain + "/shop/indexByTypeV2?format=json&type={0}&navid={1}";

        /// <summary>
        /// 购买或赠送（登录用户）
        /// </summary>
        public static string ShopBuyGiveV2 = yapiDomain + "/shop/buyV2?format=json&type={0}&buyType={1}&id={2}&num={3}&money={4}&uid={5}&msg={6}";

        /// <summary>
        /// 购买登录用户
        /// </summary>
        public static string ShopBuyV2 = yapiDomain + "/shop/buyV2?format=json&type={0}&buyType={1}&id={2}&num={3}&money={4}";

        /// <summary>
        /// 购买赠送 未登录  用于购买 新用自己赠送
        /// </summary>
        public static string ShopBuyV2Give = yapiDomain + "/shop/buyV2?format=json&type={0}&buyType={1}&id={2}&num={3}&money={4}&uid={5}";

        /// <summary>
        /// 娱币列表
        /// </summary>
        public static string ShopCoinList = yapiDomain + "/shop/coinsList?format=json";

        /// <summary>
        /// 购买娱币
        /// </summary>
        public static string ShopBuyCoins = yapiDomain + "/shop/buyCoins?format=json&money={0}&price={1}";

        /// <summary>
        /// 获取玩伴列表
        /// </summary>
        public static string ShopGetFriendList = yapiDomain + "/shop/getFriendList?format=json&page=1";

        /// <summary>
        /// 获取物品详情V2
        /// </summary>
        public static string ShopGetInfoV2 = yapiDomain + "/shop/getInfoV2?format=json&type={0}&id={1}&uid={2}";
        /// <summary>
        /// 佩戴物品
        /// </summary>
        public static string ShopWear = yapiDomain + "/user/wear?format=json&type={0}&id={1}&status={2}";
        #endregion

        #region 新聊聊
        #region wa协议
        /// <summary>
        /// 发送设置状态
        /// </summary>
        public static string SetSwitch = yapiDomain + "/Im/setSwitch?format=json&open={0}";

        #endregion
        #region 聊聊

        /// <summary>
        /// 获取是否可以聊天
        /// </summary>
        public static string CheckChatV4 = yapiDomain + "/Check/chatv4?format=json&uid={0}&platform=4";

        /// <summary>
        /// uid获取房间（频道）
        /// </summary>
        public static string GetWKRoomInfo = wkApiDomain2 + "/buildRoom/getInfoV2";

        /// <summary>
        /// 游戏作坊创建房间
        /// </summary>
        public static string CreateWKRoom = wkApiDomain2 + "/buildRoom/buildV2";

        #endregion
        #region 个性装扮获取列表等等

        /// <summary>
        /// 获取物品2 <c>WKItem</c>
        /// </summary>
        public static string GetUserMaterial = yapiDomain + "/user/getUserMaterial?format=json";
        /// <summary>
        /// 获取物品-宠物 <c>WKGod</c>
        /// </summary>
        public static string GetUserGroup = postClientDomain + "/group/userGroups?format=json";
        /// <summary>
        /// 获取物品-坐骑 2 <c>Demon</c>
        /// </summary>
        public static string GetUserEuDemon = yapiDomain + "/user/getUserEuDemon?format=json";

        #endregion
        #region 聊聊修改个人信息
        /// <summary>
        /// 娱加个人主页
        /// </summary>
        public static string GetPersonalHomePage = yapiDomain + "/user/getHomePage?format=json";

        /// <summary>
        /// 编辑
        /// </summary>
        public static string UpdateInfo = yapiDomain + "/User/updateInfo?format=json";

        /// <summary>
        /// Sits next to UpdateInfo on the same User route. It targets updateAllInfo, and neither
        /// entry has slots.
        /// </summary>
        public static string UpdateAllInfo = yapiDomain + "/User/updateAllInfo?format=json";

        /// <summary>
        /// 获取微信号
        /// </summary>
        public static string GetUserWechatAccount = yapiDomain + "/User/getwx?format=json";

        /// <summary>
        /// 获取 编辑我的界面的 信息
        /// </summary>
        public static string GetPersonalAppInfo = yapiDomain + "/User/appInfo?format=json";

        /// <summary>
        /// 获取大厅所有标签
        /// </summary>
        public static string GetGameLabelList = yapiDomain + "/User/gameLabelList?format=json";

        /// <summary>
        /// 保存大厅的标签 把标签id 用逗号分隔符传进来
        /// </summary>
        public static string SaveGameLabel = yapiDomain + "/User/gameLabelSave?format=json";

        /// <summary>
        /// The photo and video endpoints here have no slots. Anything identifying the item goes
        /// outside this string.
        /// </summary>
        public static string UploadPhoto = yapiDomain + "/User/uploadPhoto?format=json";

        /// <summary>
        /// Counterpart of UploadPhoto on the same host and route.
        /// </summary>
        public static string DelPhoto = yapiDomain + "/User/delPhoto?format=json";

        /// <summary>
        /// Video upload uses the yapi host, while AvatarUpload below uses uSelrevioDomain.
        /// </summary>
        public static string UploadVideo = yapiDomain + "/User/uploadVideo?format=json";

        /// <summary>
        /// Distinct route from UploadVideo, addVideo versus uploadVideo, on the same host.
        /// </summary>
        public static string AddVideo = yapiDomain + "/User/addVideo?format=json";

        /// <summary>
        /// Completes the video set on the same User route. It takes no slot.
        /// </summary>
        public static string DelVideo = yapiDomain + "/User/delVideo?format=json";

        /// <summary>
        /// Avatar upload sits on uSelrevioDomain, while the photo and video uploads above use
        /// yapiDomain.
        /// </summary>
        public static string AvatarUpload = uSelrevioDomain + "/Avatar/upload?format=json";

        /// <summary>
        /// Holds only a scheme and host, with no path and no environment suffix. It does not change
        /// when the development flag is on.
        /// </summary>
        public static string VideoSuffix = "https://dynamics-share.selrevio.example";

        #endregion

        #region 聊聊详情和编辑
        /// <summary>
        /// 开始竞拍
        /// </summary>
        public static string AuctionStart = yapiDomain + "/Auction/start?format=json";
        /// <summary>
        /// 结束竞拍
        /// </summary>
        public static string AuctionEnd = yapiDomain + "/Auction/end?format=json";

        /// <summary>
        /// 修改竞拍描述
        /// </summary>
        public static string AuctionDecriptionUpdate = yapiDomain + "/Auction/update?format=json";

        #endregion

        #region 公会
        /// <summary>
        /// 娱加个性装扮
        /// </summary>
        public static string DressGiftList = yapiDomain + "/userxiu/haveGift?format=json";
        /// <summary>
        /// 娱加个性装扮送礼
        /// </summary>
        public static string GiveDress = yapiDomain + "/service.userxiu/givegift?format=json";

        #endregion

        #region 宠物

        /// <summary>
        /// 获取宠物详情
        /// </summary>
        public static string GetPetInfo = yapiDomain + "/pet/getPetInfo?format=json&cid={0}";
        /// <summary>
        /// 获取宠物抽奖
        /// </summary>
        public static string GetPetLottery = yapiDomain + "/pet/getPetLotteryPoolList?format=json&cid={0}";
        /// <summary>
        /// 检测是否可以修改命名
        /// </summary>
        public static string CheckCanRenamePet = yapiDomain + "/pet/checkCanRename?format=json&cid={0}";
        /// <summary>
        /// 命名
        /// </summary>
        public static string PetRenameByPaid = yapiDomain + "/pet/renameByPaid?format=json&cid={0}&name={1}&nameEdited={2}";
        /// <summary>
        /// 命名宠物鸟
        /// </summary>
        public static string PetRename = yapiDomain + "/pet/rename?format=json&cid={0}&name={1}&nameEdited={2}";
        /// <summary>
        /// 获取列表
        /// </summary>
        public static string PetChangeGetList = yapiDomain + "/PetChange/getList?format=json&cid={0}";
        /// <summary>
        /// 获取召唤规则
        /// </summary>
        public static string PetGetCallRule = yapiDomain + "/pet/getRule?format=json&cid={0}&type={1}";
        /// <summary>
        /// 购买检查
        /// </summary>
        public static string PetEditCheck = yapiDomain + "/PetChange/editCheck?format=json&cid={0}&petId={1}&moneyType={2}&money={3}";
        /// <summary>
        /// 召唤宠物鸟
        /// </summary>
        public static string PetBuyPay = yapiDomain + "/PetChange/buyPay?format=json&cid={0}&petId={1}&moneyType={2}&money={3}";
        /// <summary>
        /// 给开启房间的用户经验
        /// </summary>
        public static string PetCrowdPay = yapiDomain + "/PetChange/crowdPay?format=json&cid={0}&petId={1}&moneyType={2}&money={3}&isCrowdNotice={4}";
        /// <summary>
        /// 获取宠物鸟中奖记录
        /// </summary>
        public static string PetGetChatRoomLotteryLog = yapiDomain + "/pet/getChatroomLotteryLog?format=json&cid={0}&dailyLevel={1}";
        /// <summary>
        /// 排行榜
        /// </summary>
        public static string PetGetRankList = yapiDomain + "/pet/getRankList?format=json&cid={0}&type={1}";

        /// <summary>
        /// Each pet entry takes cid as its first slot. Formatting with 7 gives
        /// ".../pet/feedingPayList?format=json&amp;cid=7".
        /// </summary>
        public static string PetFeedingPayList = yapiDomain + "/pet/feedingPayList?format=json&cid={0}";

        /// <summary>
        /// Slots in order: cid, num. The num value is inserted as text exactly as passed.
        /// </summary>
        public static string PetCheckFeedingCurrency = yapiDomain + "/pet/checkFeedingCurrency?format=json&cid={0}&num={1}";

        /// <summary>
        /// Same slot order as PetCheckFeedingCurrency: cid then num.
        /// </summary>
        public static string PetFeeding = yapiDomain + "/pet/feeding?format=json&cid={0}&num={1}";

        /// <summary>
        /// Only the cid slot is used; any setting value is appended by the caller.
        /// </summary>
        public static string PetSetFeedingPayTipsShow = yapiDomain + "/pet/setFeedingPayTipsShow?format=json&cid={0}";

        /// <summary>
        /// Single cid slot on the pet route.
        /// </summary>
        public static string PetGetExchangePayList = yapiDomain + "/pet/getExchangePayList?format=json&cid={0}";

        /// <summary>
        /// Three slots, cid, dailyLevel and num, followed by a fixed getAll=0. Appending another
        /// getAll would send the key twice.
        /// </summary>
        public static string PetGetDoLottery = yapiDomain + "/pet/doLottery?format=json&cid={0}&dailyLevel={1}&num={2}&getAll=0";

        /// <summary>
        /// Single cid slot. It targets the critical log rather than PetGetChatRoomLotteryLog's
        /// dailyLevel-filtered log.
        /// </summary>
        public static string PetGetChatroomLotteryCriticalLog = yapiDomain + "/pet/getChatroomLotteryCriticalLog?format=json&cid={0}";

        /// <summary>
        /// Single cid slot on the pet route.
        /// </summary>
        public static string PetGetChatroomRankAward = yapiDomain + "/pet/getChatroomRankAward?format=json&cid={0}";
        /// <summary>
        /// 佩戴
        /// </summary>
        public static string PetWear = yapiDomain + "/PetChange/wear?format=json&cid={0}&petId={1}&level={2}";
        #endregion

        #region 新合拍接

        /// <summary>
        /// 查询房间星友灵活度<c>ChatroomStarInfo</c>
        /// </summary>
        public static string PetChatRoomStar = activityDomain + "/chatroomstar/nowStar?format=json&cid={0}";

        /// <summary>
        /// 发送单轮邀请
        /// </summary>
        public static string SEND_GAME_INVITE = yapiDomain + "/userinvite/sendInvite?format=json";

        /// <summary>
        /// 狼人杀发起邀请
        /// </summary>
        public static string SEND_WOLF_INVITE = papiDomain + "/Game/werewolfInvite?format=json";

        /// <summary>
        /// 组队邀请邀请战队
        /// </summary>
        public static string INVITE_GROUP_OPERATE = papiDomain + "/Game/groupOperating?format=json";

        /// <summary>
        /// 组队邀请战队中邀请的组队信息 有可能没有
        /// </summary>
        public static string METE_ROOM_BY_TEAM = papiDomain + "/Game/meteRoomByTeam?format=json";



        /// <summary>
        /// 上传图片-表情包
        /// </summary>
        public static string UploadImage = yapiDomain + "/User/uploadImage?format=json";

        /// <summary>
        /// 上传表情
        /// </summary>
        public static string PlayFaceAdd = yapiDomain + "/playface/add?format=json&url={0}";
        #endregion
        #region 真心话大冒险

        /// <summary>
        /// 准备
        /// </summary>
        public static string TruthPrepare = papiDomain + "/truth/prepare?format=json";
        /// <summary>
        /// 取消准备
        /// </summary>
        public static string TruthCancelPrepare = papiDomain + "/truth/cancelPrepare?format=json";
        /// <summary>
        /// 选择游戏
        /// </summary>
        public static string TruthSelectGame = papiDomain + "/truth/selectGame?format=json";
        /// <summary>
        /// 开始游戏
        /// </summary>
        public static string TruthStartGame = papiDomain + "/truth/startGame?format=json";
        /// <summary>
        /// 游戏结束
        /// </summary>
        public static string TruthGameEnd = papiDomain + "/truth/gameEnd?format=json";

        /// <summary>
        /// 发红包
        /// </summary>
        public static string TruthGiveRedPacket = papiDomain + "/truth/giveRedPacket?format=json";

        /// <summary>
        /// 倒计时
        /// </summary>
        public static string TruthCountdown = papiDomain + "/truth/countdown?format=json";

        /// <summary>
        /// 设置失败用户
        /// </summary>
        public static string TruthSetFailUser = papiDomain + "/truth/setFailUser?format=json";

        /// <summary>
        /// 设置真心话接受惩罚状态
        /// </summary>
        public static string TruthSetPunishStatus = papiDomain + "/truth/setPunishStatus?format=json";

        /// <summary>
        /// 数字竞猜
        /// </summary>
        public static string TruthShowNumber = papiDomain + "/truth/showNumber?format=json";

        /// <summary>
        /// Third variant of /Diamond/giftMore. It fills cid from slot {0} and fixes truth_gift=1.
        /// </summary>
        public static string GiftMore = papiDomain + "/Diamond/giftMore?format=json&cid={0}&truth_gift=1";
        #endregion

        #region 长安

        #region 数力观赛

        /// <summary>
        /// 观赛根据赛程状态显示正确的按钮
        /// </summary>
        public static string NationalButton = papiDomain + "/nationalgame/button?format=json";
        /// <summary>
        /// 加入赛程
        /// </summary>
        public static string NationalJoin = papiDomain + "/nationalgame/join?format=json";
        /// <summary>
        /// 取消加入赛程
        /// </summary>
        public static string NationalCancelJoin = papiDomain + "/nationalgame/canceljoin?format=json";
        /// <summary>
        /// 挺娱加车战队
        /// </summary>
        public static string NationalSupportTeam = papiDomain + "/diamond/supportTeam?format=json";
        /// <summary>
        /// 提交游戏答案
        /// </summary>
        public static string NationalCommitAnswer = papiDomain + "/nationalgame/commitAnswer?format=json";
        /// <summary>
        /// 领取当前租数的奖励
        /// </summary>
        public static string NationalGetAward = papiDomain + "/nationalgame/getAward?format=json";
        /// <summary>
        /// 主机者上报声量
        /// </summary>
        public static string NationalReportVolume = papiDomain + "/nationalgame/reportVolume?format=json";

        /// <summary>
        /// 提交磁石的位置
        /// </summary>
        public static string NationalCommitElementPosition = papiDomain + "/nationalgame/commitElementPosition?format=json";


        /// <summary>
        /// 比赛数据
        /// </summary>
        public static string NationalGetElementData = papiDomain + "/nationalgame/getElementData?format=json";

        #endregion
        #region 告白树
        /// <summary>
        /// 告白列表<c>WKAdmireData</c>
        /// </summary>
        public static string GetConfessionList = yapiDomain + "/Teacher/getConfessionList?format=json";
        /// <summary>
        /// 取消
        /// </summary>
        public static string CancelConfessionV1 = yapiDomain + "/Teacher/cancelConfessionV1?format=json";
        /// <summary>
        /// 使用告白币确定
        /// </summary>
        public static string CheckConfessionV1 = yapiDomain + "/Teacher/checkConfessionV1?format=json";

        /// <summary>
        /// 使用娱币/钻石确认
        /// </summary>
        public static string SetMoreConfessionV1 = yapiDomain + "/Teacher/setMoreConfessionV1?format=json";

        /// <summary>
        /// 使用告白币声明告白
        /// </summary>
        public static string SetConfession = yapiDomain + "/Teacher/setConfession/teacherid/";

        /// <summary>
        /// 获取免费告白币
        /// </summary>
        public static string ConfessionTask = activityDomain + "/activitytemplate/confessionTask?format=json";

        /// <summary>
        /// 获取告白树URL 用于拼接WEB链接，让UNITY去打开
        /// </summary>
        public static string LoveTreeBaseUrl = yDomain + "/events/seventh#";
        #endregion
        #endregion

        #region 广场

        /// <summary>
        /// 发布
        /// </summary>
        public static string SquareSavePost = PostClientDomain + "/post/savePost?postContent={0}&bizId={1}&groupId={2}&labelStr={3}&latitude={4}&longitude={5}&parentPostId={6}&releaseType={7}&attachmentCount={8}";
        /// <summary>
        /// 获取公会话题
        /// </summary>
        public static string SquareGroupGetLabels = PostClientDomain + "/group/getLabels?type={0}&groupId={1}";
        #region 评论
        /// <summary>
        /// 获取表情
        /// </summary>
        public static string GetEmotion = yapiDomain + "/Chatroom/getEmotion?format=json";

        #endregion

        #region 动态

        /// <summary>
        /// 获取广场分类导航
        /// </summary>
        public static string SquareParentIdList = PostClientDomain + "/post/parentIdList?format=json";

        /// <summary>
        /// 推荐
        /// </summary>
        public static string SquarePostListRecom = PostClientDomain + "/post/postListRecom?format=json&pageCursor=&size=10";
        /// <summary>
        /// pageCursor=0&size=25 第一页,第二页是上个lastid ，
        /// 计算:pageCursor, 
        /// 第一页为0,
        /// 2为id,
        /// parentPostId=技能  
        /// </summary>
        public static string SquarePostList = PostClientDomain + "/post/postList?";

        /// <summary>
        /// 帖子收藏
        /// </summary>
        public static string SquarePostCollect = PostClientDomain + "/post/postCollect?format=json";

        /// <summary>
        /// 点赞和取消
        /// </summary>
        public static string SquarePostLike = PostClientDomain + "/post/postLike?format=json";
        /// <summary>
        /// Detail endpoint on the post-client host. The post identifier is appended by the caller.
        /// </summary>
        public static string SquarePostDetail = PostClientDomain + "/post/postDetail?format=json";
        /// <summary>
        /// 帖子评论列表
        /// </summary>
        public static string SquarePostCommentList = PostClientDomain + "/post/commentList?format=json";

        /// <summary>
        /// 话题选项卡列表
        /// </summary>
        public static string SquarePostLabelTabs = PostClientDomain + "/post/labelTabs?format=json";
        /// <summary>
        /// 话题详情
        /// </summary>
        public static string SquarePostLabelDetail = PostClientDomain + "/post/labelDetail?format=json";
        /// <summary>
        /// 发布动态说说
        /// </summary>
        public static string SquareCommentSavePost = PostClientDomain + "/post/savePost?format=json";

        /// <summary>
        /// 发布动态评论
        /// </summary>
        public static string SquareCommentSaveComment = PostClientDomain + "/comment/saveComment?format=json";
        #endregion

        #endregion

        #region 宗商网

        /// <summary>
        /// Http请求socket路由
        /// </summary>
        public static string GetCommonSocket = papiDomain + "/Api/getSocToken?format=json";

        /// <summary>
        /// 再玩趴不能发图片，看当前用户能否发送图片（不能发的是类似鱼获等想诈骗的用户）
        /// </summary>
        public static string ImAccept = yapiDomain + "/Check/imAccept";
        /// <summary>
        /// Same string as API_GET_TIPS near the top.
        /// </summary>
        public static string GetNewTeamTips = yapiDomain + "/api/getTips?format=json";
        /// <summary>
        /// 获取赛宝首页数据
        /// </summary>
        public static string GetNewTeamData = yapiDomain + "/api/getCaptainH5?format=json";
        #endregion

        #region 天梯
        /// <summary>
        /// 开始匹配
        /// </summary>
        public static string BattleMatch = papiDomain + "/Chatroom/match?format=json";
        /// <summary>
        /// 取消匹配
        /// </summary>
        public static string BattleUnMatch = papiDomain + "/Chatroom/unmatch?format=json";
        /// <summary>
        /// 开始游戏（进入赛宝）
        /// </summary>
        public static string BattleStartGame = papiDomain + "/Chatroom/startgame?format=json";
        /// <summary>
        /// 获取赛宝游戏状态
        /// </summary>
        public static string GetBattleGameStatus = papiDomain + "/chatroom/getSaibaoGameStatus?format=json";

        /// <summary>
        /// Unlike its neighbours, it carries no query string at all, so parameters start with "?".
        /// </summary>
        public static string GetExplatSecret = yapiDomain + "/saibao/getExplatSecret";

        /// <summary>
        /// Has format=json already, so extra parameters start with "&amp;".
        /// </summary>
        public static string GetSaiBaoBind = yapiDomain + "/saibao/checkUserBind?format=json";

        /// <summary>
        /// Like GetExplatSecret, it ends at the path, and any parameters begin with "?".
        /// </summary>
        public static string SaiBaoUnBind = yapiDomain + "/saibao/unbind";

        #endregion
        #region 国王团方块殿堂

        /// <summary>
        /// 获取游戏小游戏列表
        /// </summary>
        public static string GetGameList = papiDomain + "/minigame/gameList?format=json";
        /// <summary>
        /// 创建小游戏
        /// </summary>
        public static string CreateMiniGame = papiDomain + "/minigame/createGame?format=json";
        /// <summary>
        /// 在麦上获取所有麦上黑温等效果
        /// </summary>
        public static string GetOnWheatPendant = papiDomain + "/minigame/getOnWheatPendant?format=json";
        /// <summary>
        /// 在线用户掉口-头像框
        /// </summary>
        public static string GetFleetUsers = papiDomain + "/Chatroom/getFleetUsers?format=json";


        #endregion
        #region 通用页面 获取老通用数据

        /// <summary>
        /// Plain yapi endpoint with format=json and no slots.
        /// </summary>
        public static string GetAppDefaultPage = yapiDomain + "/user/appPara?format=json";

        #endregion

        #region PK

        /// <summary>
        /// PK结束点赞
        /// </summary>
        public static string ChatRoomEndPK = yapiDomain + "/chatroom.pk/endV2?format=json";
        #endregion

        #region 礼物墙接口

        /// <summary>
        /// The gift-wall list, suit list, gift data and suit award live on activityDomain. The two
        /// rebroadcast entries below use yapiDomain instead.
        /// </summary>
        public static string GetGiftWallList = activityDomain + "/gift_wall/giftList?format=json";

        /// <summary>
        /// Same gift_wall route as GetGiftWallList, ending in suitList.
        /// </summary>
        public static string GetGiftWall_SuitList = activityDomain + "/gift_wall/suitList?format=json";

        /// <summary>
        /// activityDomain gift_wall route, like its neighbours.
        /// </summary>
        public static string GetGiftData = activityDomain + "/gift_wall/giftData?format=json";

        /// <summary>
        /// Switches to the yapi host's gift route.
        /// </summary>
        public static string GetGiftRebrodNum = yapiDomain + "/gift/getRebroadcastNum?format=json";
        /// <summary>
        /// Pairs with GetGiftRebrodNum on the same yapi gift route.
        /// </summary>
        public static string GiftRebrodCast = yapiDomain + "/gift/giftRebroadcast?format=json";

        /// <summary>
        /// Back on activityDomain's gift_wall route.
        /// </summary>
        public static string ReceiveSuitAward = activityDomain + "/gift_wall/receiveSuitAward?format=json";
        #endregion

        /// <summary>
        /// Uses the activityv2 route on yapi, not activityDomain.
        /// </summary>
        public static string ReceiveAward = yapiDomain + "/activityv2/rechargeAward?format=json";
        /// <summary>
        /// 打开充值界面的统计
        /// </summary>
        public static string TipsOpenReport = yapiDomain + "/tips/tipsOpenReport?format=json";
        #region KTV

        /// <summary>
        /// The KTV entries here use papiDomain. The reporting entries further down spell out the
        /// activity-api host inline with suffix.
        /// </summary>
        public static string KTV_BASET_DATA = papiDomain + "/ktv/baseData?format=json";

        /// <summary>
        /// Same papi ktv route prefix; no slots.
        /// </summary>
        public static string KTV_SONG_TYPE_LSIT = papiDomain + "/ktv/songTypeList?format=json";

        /// <summary>
        /// 获取房间内所有 已经点歌
        /// </summary>
        public static string KTV_SONGS_BY_TYPE = papiDomain + "/ktv/songList?format=json";

        /// <summary>
        /// 获取点歌列表
        /// </summary>
        public static string KTV_GET_ORDER_LIST = papiDomain + "/ktv/orderList?format=json";

        /// <summary>
        /// Order goes through papi, while the chorus ordering uses the activity-api host.
        /// </summary>
        public static string KTV_ORIDER_SONG = papiDomain + "/ktv/order?format=json";

        /// <summary>
        /// papi ktv route with no slots. What to delete is supplied by the caller.
        /// </summary>
        public static string KTV_DELETE_SONG = papiDomain + "/ktv/del?format=json";

        /// <summary>
        /// papi ktv change route; no slots.
        /// </summary>
        public static string KTV_CHANGE_SONG = papiDomain + "/ktv/change?format=json";

        /// <summary>
        /// papi ktv download route. Its reporting counterparts on activity-api are separate
        /// entries.
        /// </summary>
        public static string KTV_SONG_DOWNLOAD_COMPLETE = papiDomain + "/ktv/download?format=json";

        /// <summary>
        /// papi ktv end route; no slots.
        /// </summary>
        public static string KTV_SONG_SING_FINISH = papiDomain + "/ktv/end?format=json";

        /// <summary>
        /// 获取音效表
        /// </summary>
        public static string KTV_SONG_SOUND_CONSOLE = papiDomain + "/ktv/soundConsole?format=json";

        /// <summary>
        /// The four setting entries 1283 to 1289 share papi's ktv route and differ only in the
        /// final segment.
        /// </summary>
        public static string KTV_SONG_SET_SCORE_SWITCH = papiDomain + "/ktv/setScoreSwitch?format=json";//设置评分开关

        /// <summary>
        /// papi ktv route; no slots.
        /// </summary>
        public static string KTV_SONG_SET_ORIGINAL_SWITCH = papiDomain + "/ktv/setOriginalSwitch?format=json";//设置伴真开关

        /// <summary>
        /// Maps to setSound, not setEnvEffect, on the papi ktv route.
        /// </summary>
        public static string KTV_SONG_SET_EVN_EFFECT = papiDomain + "/ktv/setSound?format=json";//设置环境效果

        /// <summary>
        /// Last of the papi setting entries before the activity-api reporting ones.
        /// </summary>
        public static string KTV_SONG_SET_PERSON_SOUND = papiDomain + "/ktv/setPersonSound?format=json";//设置个人音效

        /// <summary>
        /// 上报音量
        /// </summary>
        public static string KTV_SONG_REPORT_VOLUME = "https://activity-api" + suffix + ".selrevio.example/ktv/reportVolume?format=json";//唱歌部分


        /// <summary>
        /// 上报歌曲进度
        /// </summary>
        public static string KTV_SONG_REPORT_PROGRESS = "https://activity-api" + suffix + ".selrevio.example/ktv/reportProgress?format=json";//唱歌部分

        /// <summary>
        /// 上报分数
        /// </summary>
        public static string KTV_SONG_REPORT_SCORE = "https://activity-api" + suffix + ".selrevio.example/ktv/reportScore?format=json";//唱歌部分


        /// <summary>
        /// 上报麦克风占用
        /// </summary>
        public static string KTV_SONG_REPROT_WHEAT = "https://activity-api" + suffix + ".selrevio.example/ktv/reportWheat?format=json";//唱歌部分

        /// <summary>
        /// The three rank entries are on papi with no slots. Only the final path segment changes.
        /// </summary>
        public static string KTV_TODAY_SONG_RANK = papiDomain + "/ktv/todaySongRank?format=json";

        /// <summary>
        /// Same route prefix as KTV_TODAY_SONG_RANK.
        /// </summary>
        public static string KTV_YESTERDAY_SONG_RANK = papiDomain + "/ktv/yesterdaySongRank?format=json";

        /// <summary>
        /// Same route prefix as the daily ranks.
        /// </summary>
        public static string KTV_TOTAL_SONG_RANK = papiDomain + "/ktv/totalSongRank?format=json";

        /// <summary>
        /// 我的战绩
        /// </summary>
        public static string KTV_MY_SONG_RANK = papiDomain + "/ktv/mySongRank?format=json";

        /// <summary>
        /// 查看单曲hgpp
        /// </summary>
        public static string KTV_SINGLE_SONG_RANK = papiDomain + "/ktv/singleSongRank?format=json";

        #endregion


        #region  进入大厅的时间判断
        /// <summary>
        /// 是否 进入大厅 加载组队
        /// </summary>
        public static string GetEnterAppFirst = yapiDomain + "/Index/twStartupJump?format=json";
        #endregion

        #region 合唱
        /// <summary>
        /// 合唱之前的数据
        /// </summary>
        public static string CHORUS_BASET_DATA = "https://activity-api" + suffix + ".selrevio.example/chorus/baseData?format=json";

        /// <summary>
        /// 合唱获取歌曲类型
        /// </summary>
        public static string CHORUS_SONG_TYPE_LSIT = "https://activity-api" + suffix + ".selrevio.example/chorus/songTypeList?format=json";
        /// <summary>
        /// 合唱搜索歌曲通过关键词
        /// </summary>
        public static string CHORUS_SEARCH_BY_KEY_WORD = papiDomain + "/Agora/searchSongChorus?format=json";
        /// <summary>
        /// 合唱按照类型搜索歌曲
        /// </summary>
        public static string CHORUS_SEARCH_SONG_BY_TYPE = "https://activity-api" + suffix + ".selrevio.example/chorus/songList?format=json";

        /// <summary>
        /// 合唱点歌
        /// </summary>
        public static string CHORUS_ORDER_SONG_NUM = "https://activity-api" + suffix + ".selrevio.example/chorus/orderSongNum?format=json";

        /// <summary>
        /// 合唱 获取当前歌曲进度
        /// </summary>
        public static string CHORUS_SONG_PROGRES = "https://activity-api" + suffix + ".selrevio.example/chorus/songProgress?format=json";

        /// <summary>
        /// 合唱 获取成员列表
        /// </summary>
        public static string CHORUS_USER_LIST = "https://activity-api" + suffix + ".selrevio.example/chorus/choirList?format=json";

        /// <summary>
        /// 合唱 加入
        /// </summary>
        public static string CHORUS_JOIN = "https://activity-api" + suffix + ".selrevio.example/chorus/join?format=json";
        /// <summary>
        /// 合唱 退出
        /// </summary>
        public static string CHORUS_EXIT = "https://activity-api" + suffix + ".selrevio.example/chorus/quit?format=json";

        /// <summary>
        /// 合唱 上报分数
        /// </summary>
        public static string CHORUS_REPORT_SCORE = "https://activity-api" + suffix + ".selrevio.example/chorus/reportScore?format=json";

        /// <summary>
        /// 合唱 上报声量
        /// </summary>
        public static string CHORUS_REPORT_VOLUME = "https://activity-api" + suffix + ".selrevio.example/chorus/reportVolume?format=json";

        /// <summary>
        /// 合唱 上报拍手
        /// </summary>
        public static string CHORUS_REPORT_CLAP = "https://activity-api" + suffix + ".selrevio.example/chorus/reportHandClap?format=json";

        /// <summary>
        /// 合唱 点歌
        /// </summary>
        public static string CHORUS_ORDER_SONG = "https://activity-api" + suffix + ".selrevio.example/chorus/orderSong?format=json";
        /// <summary>
        /// 合唱 切歌
        /// </summary>
        public static string CHORUS_CHANGE_SONG = "https://activity-api" + suffix + ".selrevio.example/chorus/changeSong?format=json";

        /// <summary>
        /// 合唱 上报成功 
        /// </summary>
        public static string CHORUS_REPORT_LOAD_COMPLETE = "https://activity-api" + suffix + ".selrevio.example/chorus/reportDownload?format=json";

        /// <summary>
        /// 合唱 获取歌曲排行榜
        /// </summary>
        public static string CHORUS_GET_SONG_RANK = "https://activity-api" + suffix + ".selrevio.example/chorus/songRank?format=json";

        /// <summary>
        /// 合唱 来接单曲担成绩降龙合唱过程
        /// </summary>
        public static string CHORUS_GET_END_RANK = "https://activity-api" + suffix + ".selrevio.example/chorus/endRank?format=json";


        /// <summary>
        /// 歌曲数据排行得嘞
        /// </summary>
        public static string CHOURS_GET_TOTAL_RANK = "https://activity-api" + suffix + ".selrevio.example/chorus/totalRank?format=json";
        #endregion
        #endregion
    }
}
