
	/// <summary>
	/// 狼人杀接口地址
	/// </summary>
	public static class LE_API_WolfKill
	{
		/// <summary>
		/// Computes the host-name suffix shared by the wk-api, game-api, game-api-backup and
		/// game-server domains. As a property, its body runs each time it is read. In practice it
		/// is read only while the domain fields below are initialized, so those strings keep the
		/// suffix the flags gave at that moment. For example, with IS_DEV false the game-api label
		/// gets "-u3d". With IS_DEV and IS_PRE both true it gets "-test-2".
		/// </summary>
		private static string suffix
		{
			get
			{
				// Any non-dev build takes this branch and returns "-u3d" without reading IS_PRE,
				// so the pre flag matters only in dev builds.
				if (!AppConst.IS_DEV) return "-u3d";
				// Within dev builds, IS_PRE chooses between "-test-2" and "-test". IS_PRE false
				// with IS_DEV true gives "-test", the same suffix that suffix_2 yields for dev.
				return AppConst.IS_PRE ? "-test-2" : "-test";
			}
		}

		/// <summary>
		/// The second suffix family serves the ylocal, yapi, u, y and papi domains, plus the inline
		/// "y" pages built further down. Unlike suffix, it has no separate pre variant and is empty
		/// outside dev. With IS_DEV false, those hosts carry no suffix at all.
		/// </summary>
		private static string suffix_2 => AppConst.IS_DEV ? "-test" : "";

		/// <summary>
		/// C# runs static field initializers in textual order. Every endpoint below concatenates
		/// one of these domain fields, so each domain must stay declared above its first use. An
		/// endpoint moved above its domain would read null, and string concatenation treats null as
		/// empty, leaving only the relative path. These fields are also public and writable, but
		/// each endpoint string is built once. Reassigning a domain later does not change endpoints
		/// already concatenated from it.
		/// </summary>
		public static string WkApiDomain = "https://wk-api" + suffix + ".platform.example";
		/// <summary>
		/// This is the main host for room, permanent-room, player, credit and course endpoints. It
		/// is built with the same suffix as WkApiDomain, so both always point at the same
		/// environment tier.
		/// </summary>
		public static string WkApiDomain2 = "https://game-api" + suffix + ".platform.example";
		/// <summary>
		/// Only GET_PLAYER_INFO_BackUp uses this host. It pairs with GET_PLAYER_INFO as an
		/// alternate host for the same path.
		/// </summary>
		public static string WkApiDomain2BackUp = "https://game-api-backup" + suffix + ".platform.example";
		/// <summary>
		/// The game-server host carries wallet, shop, pass, contest, home-page and several
		/// owner-room endpoints. It uses the same suffix as the other wk domains.
		/// </summary>
		public static string WKApiGameServer = "https://game-server" + suffix + ".platform.example";
		/// <summary>
		/// ylocal, yapi, u and y all use suffix_2. In dev builds they share "-test" with a
		/// plain-test wk-api host, but they ignore IS_PRE.
		/// </summary>
		public static string ylocalDomain = "https://ylocal" + suffix_2 + ".platform.example";
		public static string yApiDomain = "https://yapi" + suffix_2 + ".platform.example";
		public static string uSelrevioDomainWK = "https://u" + suffix_2 + ".platform.example";
		/// <summary>
		/// The short "y" host. JoinCrowdUrl builds from this field, while several later page fields
		/// rebuild the same prefix inline from suffix_2 and so produce an identical host.
		/// </summary>
		public static string uYDomainWK = "https://y" + suffix_2 + ".platform.example";

		/// <summary>
		/// The templates use composite-format items, and the numbered items must be supplied in
		/// that order when formatted. This one takes a room number, while many neighbours take a
		/// room id. The two are separate parameters and are not interchangeable in these paths.
		/// </summary>
		public static string GetRoomSetInfo = WkApiDomain2 + "/permanent/getRoomSetInfo?roomNum={0}";
		/// <summary>
		/// This template has twenty-six items, from cid at {0} to bgmOption at {25}. A format call
		/// with fewer arguments than the highest index plus one throws FormatException. An argument
		/// list that is shifted by one silently sends each value under the wrong key. Values such
		/// as roomName, roomNotice and disableRoleIds are inserted as given, because the template
		/// itself does no URL escaping.
		/// </summary>
		public static string RoomSetInfo = WkApiDomain2 + "/roomExtend/updateRoomExtend?cid={0}&roomId={1}&roomName={2}&roomNotice={3}&gameType={4}&roomTag={5}&naming={6}&daySpeakDuration={7}&grabIdentity={8}&imgCover={9}&showNaming={10}&roomBgImg={11}&audioModeId={12}&killWolf={13}&buildTypeId={14}&limitRating={15}&homePageMatch={16}&freeWheat={17}&ownerWheat={18}&coinsRoom={19}&needCoins={20}&wolfChannelState={21}&disableRoleIds={22}&bgPriority={23}&mode={24}&bgmOption={25}";
		public static string BaseInfo = WkApiDomain2 + "/permanent/baseInfo?roomId={0}";
		/// <summary>
		/// The fourth item, enableUseTicket, follows coins and diamonds. All four are formatted
		/// into the query string in the order roomId, coins, diamonds, enableUseTicket.
		/// </summary>
		public static string Contribution = WkApiDomain2 + "/permanent/contribution?roomId={0}&coins={1}&diamonds={2}&enableUseTicket={3}";
		/// <summary>
		/// There are no format items here. Room-cover data is not part of this string, so whatever
		/// the caller sends travels separately from the address.
		/// </summary>
		public static string UploadAvatar = WkApiDomain2 + "/permanent/setRoomCover";
		public static string SelectRoomExtend = WkApiDomain2 + "/roomExtend/selectRoomExtend?roomNum={0}";
		public static string PermanentMembersApply = WkApiDomain2 + "/permanent/members/apply?roomId={0}";
		public static string QuitPermanentMembers = WkApiDomain2 + "/permanent/members/quit?roomId={0}";
		/// <summary>
		/// Following a room goes to the game server, not to game-api like the surrounding
		/// permanent-room calls. The type item is formatted next to the room id.
		/// </summary>
		public static string FollowTheRoom = WKApiGameServer + "/room/follow?roomId={0}&type={1}";
		public static string PermanentMembersGet = WkApiDomain2 + "/permanent/members/get?roomId={0}";
		public static string PermanentMembersGetApplyList = WkApiDomain2 + "/permanent/members/getApplyList?roomId={0}";
		/// <summary>
		/// This template is character-for-character equal to GetBlackList further down, with the
		/// same host, path and items. Either name yields the same request address.
		/// </summary>
		public static string PermanentGetBlackList = WkApiDomain2 + "/permanent/getBlacklist?roomId={0}&start={1}";
		/// <summary>
		/// The trailing approveAll item, like rejectAll on the next line, travels alongside a
		/// single userId. Both take the same roomId, userId, flag order.
		/// </summary>
		public static string ApprovePermanentMember = WkApiDomain2 + "/permanent/members/approve?roomId={0}&userId={1}&approveAll={2}";
		public static string RejectPermanentMember = WkApiDomain2 + "/permanent/members/reject?roomId={0}&userId={1}&rejectAll={2}";
		public static string RemovePermanentMember = WkApiDomain2 + "/permanent/members/remove?roomId={0}&userId={1}";
		/// <summary>
		/// The roleType item is the third argument. InviteMember uses the same roomId, userId,
		/// roleType ordering under a different path.
		/// </summary>
		public static string AddRoomManager = WkApiDomain2 + "/permanent/addRoomManager?roomId={0}&managerId={1}&roleType={2}";
		public static string RemoveRoomManager = WkApiDomain2 + "/permanent/removeRoomManager?roomId={0}&managerId={1}";
		public static string GetBlackList = WkApiDomain2 + "/permanent/getBlacklist?roomId={0}&start={1}";
		public static string AddBlackUid = WkApiDomain2 + "/permanent/addBlackUid?roomId={0}&uid={1}";
		public static string RemoveBlackUid = WkApiDomain2 + "/permanent/removeBlackUid?roomId={0}&uid={1}";
		public static string SearchBlackUid = WkApiDomain2 + "/permanent/searchBlackUid?roomId={0}&uid={1}";
		/// <summary>
		/// The owner daily-task, home-data, take-rewards and change-rewards endpoints sit on the
		/// game server under the same owner path, although the rest of the permanent-room family
		/// uses game-api.
		/// </summary>
		public static string GetDailyTaskRewards = WKApiGameServer + "/permanent/owner/getDailyTaskRewards?roomId={0}";
		public static string GetPermanentOwnerHomeData = WKApiGameServer + "/permanent/owner/homeData?roomId={0}";
		public static string InviteMember = WkApiDomain2 + "/permanent/members/invite?roomId={0}&userId={1}&roleType={2}";
		public static string AgreeInvitation = WkApiDomain2 + "/permanent/members/agreeInvitation?roomId={0}";
		/// <summary>
		/// The isGlobal item is the third argument, after taskId.
		/// </summary>
		public static string TakeRewards = WKApiGameServer + "/permanent/owner/takeRewards?roomId={0}&taskId={1}&isGlobal={2}";
		public static string ChangeDailyTaskRewards = WKApiGameServer + "/permanent/owner/changeDailyTaskRewards?roomId={0}";
		/// <summary>
		/// pageCursor comes first and userId second, the reverse of the id-first order that most
		/// templates here follow.
		/// </summary>
		public static string BattleRecordInfo = WkApiDomain2 + "/werewolfKill/getUserBattleRecordByUserId?pageCursor={0}&userId={1}";
		public static string BattleReplayInfo = WkApiDomain2 + "/werewolfKill/getBattleRecordById?battleId={0}";
		/// <summary>
		/// The navId of 12 is fixed in the string, so this template takes no arguments. The search
		/// variant on the next line keeps the same navId and adds the keyword as {0}.
		/// </summary>
		public static string ChangeHall_all = WKApiGameServer + "/chatRoom/navRoomList?navId=12";
		public static string ChangeHall_search = WKApiGameServer + "/chatRoom/navRoomList?navId=12&kw={0}";
		public static string ChangeHall_changeRoom_getPrice = WkApiDomain2 + "/permanent/getTransferPrice?roomId={0}";
		public static string ChangeHall_change = WkApiDomain2 + "/permanent/transferHall?roomId={0}&cid={1}";
		public static string RenewInfo = WkApiDomain2 + "/permanent/getRenewInfo?roomId={0}";
		public static string Renew = WkApiDomain2 + "/permanent/renew?roomId={0}";
		/// <summary>
		/// This produces exactly the same address as CoinExchange further down, which is declared
		/// readonly while this one is writable.
		/// </summary>
		public static string DiamondExCoin = WKApiGameServer + "/user/diamondExCoin?autoExStatus={0}&exchangeData={1}";
		public static string GetDeluxeRoomJoinLimit = WkApiDomain2 + "/permanent/getRoomJoinLimit?roomId={0}";
		/// <summary>
		/// The join limit is set with exp at {1} and ratingRankLevel at {2}. GetDeluxeRoomJoinLimit
		/// reads the limit with only the room id.
		/// </summary>
		public static string SetDeluxeRoomJoinLimit = WkApiDomain2 + "/permanent/setRoomJoinLimit?roomId={0}&exp={1}&ratingRankLevel={2}";
		public static string GetPicWallRankList = WkApiDomain2 + "/picWall/getRankList?roomId={0}";
		/// <summary>
		/// The public notice list pages with pageNo and pageSize and has no room id. The event
		/// notice list on the next line puts roomId first, which shifts paging to {1} and {2}.
		/// </summary>
		public static string GetPicWallPublicNoticeList = WkApiDomain2 + "/picWall/getPublicNoticeList?pageNo={0}&pageSize={1}";
		public static string GetPicWallEventNoticeList = WkApiDomain2 + "/picWall/getEventNoticeList?roomId={0}&pageNo={1}&pageSize={2}";
		public static string CheckPicWallPublicNotice = WkApiDomain2 + "/picWall/checkPublicNotice?noticeId={0}";
		public static string GetLuxuryRoomBannerList = WkApiDomain2 + "/permanent/getPermanentRoomBanner";
		public static string LuxuryRoomEditClaim = WkApiDomain2 + "/permanent/editClaim?roomId={0}&content={1}";
		public static string GetLuxurySaijiUpgradePage = WkApiDomain2 + "/permanent/upgrade/page";
		public static string GetLuxurySaijiAwardWarehouse = WkApiDomain2 + "/permanent/award/warehouse?roomId={0}";
		public static string GetLuxurySaijiAwardRecord = WkApiDomain2 + "/permanent/award/record?roomId={0}&page={1}";
		/// <summary>
		/// Sending an award takes five items in the order roomId, targetUid, awardId, awardType,
		/// num.
		/// </summary>
		public static string GetLuxurySaijiAwardSend = WkApiDomain2 + "/permanent/award/send?roomId={0}&targetUid={1}&awardId={2}&awardType={3}&num={4}";
		public static string GetPermanentRoomHeirInfo = WkApiDomain2 + "/permanent/getPermanentRoomHeirInfo?roomId={0}";
		public static string GetPermanentRoomHeirDesc = WkApiDomain2 + "/permanent/getPermanentRoomHeirDesc?roomId={0}";
		/// <summary>
		/// heirId is {0} and roomId is {1}. This is the reverse of the neighbouring heir calls,
		/// where roomId is the first argument.
		/// </summary>
		public static string SetPermanentRoomHeir = WkApiDomain2 + "/permanent/setPermanentRoomHeir?heirId={0}&roomId={1}";
		public static string CheckCanHeir = WkApiDomain2 + "/permanent/checkCanHeir?roomId={0}";
		public static string InheritancePermanentRoom = WkApiDomain2 + "/permanent/inheritancePermanentRoom?roomId={0}";
		public static string SetRoomAchievement = WkApiDomain2 + "/permanent/setRoomAchievement?roomId={0}&achievementId={1}";
		/// <summary>
		/// Publishing rewards takes five items: roomId, pushTeacher, rewards, rewardRound and
		/// speedUpMate.
		/// </summary>
		public static string PublishRewards = WkApiDomain2 + "/permanent/publishRewards?roomId={0}&pushTeacher={1}&rewards={2}&rewardRound={3}&speedUpMate={4}";

		/// <summary>
		/// This domain is declared mid-class, and the static initialization order makes that
		/// position binding. Every papi endpoint must stay below this line so that papiDomain is
		/// already assigned when it is concatenated.
		/// </summary>
		public static string papiDomain = "https://papi" + suffix_2 + ".platform.example";
		/// <summary>
		/// Most papi templates carry format=json and no numbered items. GET_MONEY through
		/// GET_Gift_INFO take no format arguments.
		/// </summary>
		public static string GET_MONEY = papiDomain + "/Teacher/getMoney?format=json";
		public static string GIFT_BOX_GIFT_LIST = papiDomain + "/Teacher/giftLists?format=json&apiver=4&platform=3";
		public static string GIFT_HAVE_GIFT_LIST = papiDomain + "/Teacher/haveGift?format=json&mode=2";
		public static string GIVE_GIFT = papiDomain + "/Teacher/giveGift?format=json&question_gift=0";
		/// <summary>
		/// This shares its path with Buy_Magic below, but the fixed query parameters differ. This
		/// one carries question_gift, question and open, while Buy_Magic carries pay_sure. Pick the
		/// constant for the parameters you need.
		/// </summary>
		public static string BUY_GIFT = papiDomain + "/TreasureV3/buy?format=json&question_gift=0&question=&open=0";
		public static string SEND_GIFT = papiDomain + "/Diamond/giftMore?format=json&pay_confirm=1&question_gift=0&open=0";
		public static string Get_Magic_Record = papiDomain + "/TreasureV3/getRecord?format=json&page=1&step=100";
		public static string Open_Gold = papiDomain + "/TreasureV3/gold?format=json&pay_sure=0";
		public static string Buy_Magic = papiDomain + "/TreasureV3/buy?format=json&pay_sure=0";
		public static string GET_Gift_INFO = papiDomain + "/TreasureV3/getInfo?format=json";
		/// <summary>
		/// The player-info path is identical here and in the backup field below. Only the host
		/// differs, with WkApiDomain2 here and WkApiDomain2BackUp there.
		/// </summary>
		public static string GET_PLAYER_INFO = WkApiDomain2 + "/player/info?format=json";
		public static string GET_PLAYER_INFO_BackUp = WkApiDomain2BackUp + "/player/info?format=json";
		public static string PLAYER_EMOJI_LIST = WkApiDomain2 + "/player/magicEmojiTag?format=json";
		public static string SEND_EMOJI = WkApiDomain2 + "/room/giveEmoji?format=json";
		public static string GET_RECHARGE_LIST = WKApiGameServer + "/product/list";
		public static string BUY_PROP = WKApiGameServer + "/user/prop/pay";
		public static string USE_PROP = WKApiGameServer + "/user/prop/use";
		public static string Get_Room_Info = WkApiDomain2 + "/buildRoom/getInfoV2";
		/// <summary>
		/// The problem report goes to the wk-api host, not game-api. It takes eight items in order:
		/// roomId, type, desc, deviceModel, platform, appVersion, appPackageVersion and
		/// hotUpdateVersion. desc is inserted as given.
		/// </summary>
		public static string ProblemSubmit = WkApiDomain + "/unity/problemRecord?roomId={0}&type={1}&desc={2}&deviceModel={3}&platform={4}&appVersion={5}&appPackageVersion={6}&hotUpdateVersion={7}";
		public static string Create_Room = WkApiDomain2 + "/buildRoom/buildV2";
		public static string Follow_Room_Banner_Info = WKApiGameServer + "/roomList/bannerV2";
		/// <summary>
		/// The room list takes itemType, pageIndex and conditionTypes in that order.
		/// Follow_Room_Search_Recommend below uses the search path with no keyword and no items.
		/// </summary>
		public static string Follow_Room_Info_Type = WKApiGameServer + "/roomList/roomsV2?itemType={0}&pageIndex={1}&conditionTypes={2}";
		public static string Follow_Room_Search = WKApiGameServer + "/roomList/search?kw={0}";
		public static string Follow_Room_Search_Recommend = WKApiGameServer + "/roomList/search";
		public static string PLAYER_CHECK_IN_GAME = WkApiDomain2 + "/room/isInGame";
		/// <summary>
		/// Two robot endpoints exist. This one keys by room number and takes a count at {1}.
		/// ADD_ROBOT1 keys by room id and has no count.
		/// </summary>
		public static string ADD_ROBOT = WkApiDomain2 + "/room/setRobot?roomNum={0}&count={1}";
		public static string ADD_ROBOT1 = WkApiDomain2 + "/ai/user/button/add?roomId={0}";
		public static string Q_AudienceList = WkApiDomain2 + "/werewolfKill/audienceList?roomId={0}";
		public static string JoinCrowd = WkApiDomain2 + "/room/getRoomGroupChat?roomNum={0}";
		/// <summary>
		/// The url item is formatted inside this host's query string as given. Any address passed
		/// as {0} must already be escaped, or its own query separators will merge into this one.
		/// </summary>
		public static string JoinCrowdUrl = uYDomainWK + "/sharecode?url={0}&desc={1}";
		public static string credit_GetReportInfo = WkApiDomain2 + "/credit/getReportInfo";
		/// <summary>
		/// Reporting takes roomNum, reportedUid, opsCode and reportSeat. credit_Check reuses
		/// roomNum and opsCode but adds reporter and reported ids and an agree flag, six items in
		/// all.
		/// </summary>
		public static string credit_Report = WkApiDomain2 + "/credit/report?roomNum={0}&reportedUid={1}&opsCode={2}&reportSeat={3}";
		public static string credit_Check = WkApiDomain2 + "/credit/check?roomNum={0}&reporterUserId={1}&beReporterUserId={2}&opsCode={3}&reportSeat={4}&agree={5}";
		/// <summary>
		/// This path is fix, not buy. The items are costType, needCredit and roomNum, with the room
		/// number last here.
		/// </summary>
		public static string credit_Buy = WkApiDomain2 + "/credit/fix?costType={0}&needCredit={1}&roomNum={2}";
		public static string Saishi_GetReportInfo = WkApiDomain2 + "/contest/report/getContestReportInfo";
		/// <summary>
		/// The contest report mirrors credit_Report's four items in the same order. The vote
		/// endpoint on the next line switches to roomId with a voteType.
		/// </summary>
		public static string SaishiJubao = WkApiDomain2 + "/contest/report/submitReport?roomNum={0}&reportedUid={1}&opsCode={2}&reportSeat={3}";
		public static string SaishiShenhe = WkApiDomain2 + "/contest/report/vote?roomId={0}&voteType={1}";
		public static string KickOutUser = WkApiDomain2 + "/player/kickOutUser?userId={0}&fromUserId={1}";
		public static string MuteUser = WkApiDomain2 + "/player/heMute?targetUserId={0}&actionDesc={1}";
		/// <summary>
		/// Ban and deduct go to the wk-api host, while mute and kick use game-api. Each takes the
		/// target user id first.
		/// </summary>
		public static string BanUser = WkApiDomain + "/player/forbidden?toUserId={0}&cid={1}&roomNum={2}";
		/// <summary>
		/// The match ban lives on the game server and has no cid item. Its items are the target
		/// user and the room number.
		/// </summary>
		public static string BanMatch = WKApiGameServer + "/monthlyMatch/forbid?toUserId={0}&roomNum={1}";
		public static string DeductUser = WkApiDomain + "/player/deduct?toUserId={0}&cid={1}";
		public static string AddFollow = WKApiGameServer + "/friend/addFollow?toUserId={0}";
		public static string RemoveFollow = WKApiGameServer + "/friend/removeFollow?toUserId={0}";
		/// <summary>
		/// Liking another player takes six items: mySeatNo, userId, seatNo, gameId, roomId and
		/// roleId.
		/// </summary>
		public static string GameOverLikeOther = WkApiDomain2 + "/player/like?mySeatNo={0}&userId={1}&seatNo={2}&gameId={3}&roomId={4}&roleId={5}";
		public static string GetDeluxeRoomPowerList = WkApiDomain2 + "/permanent/room/power/ranking";
		public static string SendDeluxeRoomPowerRed = WkApiDomain2 + "/permanent/power/rank/view";
		public static string GetDeluxeUpStar = WkApiDomain2 + "/permanent/upStar/rank";
		public static string SendDeluxeUpStar = WkApiDomain2 + "/permanent/upStar/view";
		public static string GetDeluxeStarRank = WkApiDomain2 + "/permanent/rank_unity";
		/// <summary>
		/// The type item comes before pageNo. Both are formatted into the permanent-room list
		/// query.
		/// </summary>
		public static string LuxuryRoomRankGetList = WkApiDomain2 + "/permanent/getPermanentRoomList?type={0}&pageNo={1}";
		public static string GetDeluxeGivesRank = WkApiDomain2 + "/permanent/givesRank";
		public static string GetDeluxeMemberPowerList = WkApiDomain2 + "/permanent/members/power/ranking";

		/// <summary>
		/// From here these fields are readonly, so they cannot be reassigned after type
		/// initialization, unlike the writable fields above.
		/// </summary>
		public static readonly string LuckyBagList = WkApiDomain2 + "/coinBox/list";
		public static readonly string LuckyBagLottery = WkApiDomain2 + "/coinBox/lotteryDrawByHome?type={0}&useProp={1}";
		public static readonly string LuckyBagNewInfo = WkApiDomain2 + "/coinBox/lotteryUpdateInfo";
		public static readonly string Room_Drawer = WKApiGameServer + "/package/getUserShowPackages";
		public static readonly string Room_RedPoint = WKApiGameServer + "/home/v3/getHomePageRedDotInfos";
		public static readonly string CoinExchange = WKApiGameServer + "/user/diamondExCoin?autoExStatus={0}&exchangeData={1}";
		public static readonly string WalletInfo = WKApiGameServer + "/wallet/info";
		/// <summary>
		/// This papi endpoint is placed with the game-server wallet calls but uses papiDomain. It
		/// relies on papiDomain being declared earlier in the class.
		/// </summary>
		public static readonly string Wallet_setRechargeSuredFlag = papiDomain + "/wallet/setRechargeSuredFlag?money={0}&format=json";
		/// <summary>
		/// The host is rebuilt inline from suffix_2 rather than taken from uYDomainWK. The result
		/// equals uYDomainWK followed by this path, and the same holds for AnswerWebUrl, QianDao
		/// and CaptainScore.
		/// </summary>
		public static readonly string YueKaH5 = "https://y" + suffix_2 + ".platform.example/events/wolfcard3d";
		public static readonly string GetMonthCardInfo = WKApiGameServer + "/user/vipCard/infoV2?platform={0}";
		/// <summary>
		/// Setting a selected reward takes packageId, vipType and selectedRewards in that order.
		/// </summary>
		public static readonly string SetSelectedReward = WKApiGameServer + "/user/vipCard/setSelectedReward?packageId={0}&vipType={1}&selectedRewards={2}";
		public static readonly string TakeDailyReward = WKApiGameServer + "/user/vipCard/takeDailyReward?platform={0}&vipType={1}";
		/// <summary>
		/// The diamond check has three items ending in toUserId. PayByDiamond on the next line
		/// drops vipType and has only goodsId and toUserId.
		/// </summary>
		public static readonly string CheckPayByDiamond = WKApiGameServer + "/user/vipCard/checkPayByDiamond?goodsId={0}&vipType={1}&toUserId={2}";
		public static readonly string PayByDiamond = WKApiGameServer + "/activityCenter/payByDiamond?goodsId={0}&toUserId={1}";
		public static readonly string RecommendPlayers = WKApiGameServer + "/room/recommPlayers";
		public static readonly string SearchUser = WKApiGameServer + "/user/searchUser?searchUserId={0}";
		public static readonly string CloseVipCardUI = WKApiGameServer + "/user/vipCard/closeVipCardUI?vipType={0}&index={1}";
		public static readonly string LookedVipCardReward = WKApiGameServer + "/user/vipCard/lookedVipCardReward?vipType={0}&index={1}";
		/// <summary>
		/// The two first-win package calls differ in key and arity. This one takes packageId,
		/// platform and gameAppId, while the next takes configId and platform.
		/// </summary>
		public static readonly string FirstWinGift1 = WKApiGameServer + "/package/getPackageById?packageId={0}&platform={1}&gameAppId={2}";
		public static readonly string FirstWinGift2 = WKApiGameServer + "/package/getPackageV2?configId={0}&platform={1}";
		public static readonly string recharge_canPayedByTicket = WKApiGameServer + "/recharge/canPayedByTicket?goodsId={0}";
		public static readonly string recharge_payByTicket = WKApiGameServer + "/recharge/payByTicket?goodsId={0}&toUserId={1}";
		/// <summary>
		/// rechargeSuredVersion=1 is fixed in the string. The caller supplies goodsId, gameAppId
		/// and toUserId.
		/// </summary>
		public static readonly string recharge_createOrder = WKApiGameServer + "/recharge/createOrder?goodsId={0}&gameAppId={1}&toUserId={2}&rechargeSuredVersion=1";
		public static readonly string FirstWinGift_BuySuccess = WKApiGameServer + "/package/buyPackageSuccess?configId={0}";

		/// <summary>
		/// The join check uses the ylocal host, which takes suffix_2, so it follows IS_DEV only and
		/// never IS_PRE.
		/// </summary>
		public static string GetWKCanJointData = ylocalDomain + "/gamesource/canJoinRoomV2?format=json&position=room&cid={0}&fid={1}";
		public static string CanEnterWkRoom = WKApiGameServer + "/home/v3/homeItems";
		/// <summary>
		/// The run-game check on yapi takes five items: cid, fid, gameType, gameArea and
		/// playersType. The V2 check on the next line moves to game-api with kickIngame=1 fixed and
		/// takes roomId and userId.
		/// </summary>
		public static string WKRunGameCheck = yApiDomain + "/gamesource/runGame?format=json&cid={0}&fid={1}&gameType={2}&gameArea={3}&playersType={4}";
		public static string WKRunGameCheckV2 = WkApiDomain2 + "/chat/canJoinV2?format=json&kickIngame=1&roomId={0}&userId={1}";

		public static readonly string GuideGetTemplate = WkApiDomain2 + "/werewolfKill/guide/getTemplates";
		public static readonly string GuideGetTemplateById = WkApiDomain2 + "/werewolfKill/guide/getTemplateById?id={0}";
		public static readonly string GuideGetScript = WkApiDomain2 + "/werewolfKill/guide/getScript";
		public static readonly string GuideGetRoleByType = WkApiDomain2 + "/werewolfKill/guide/getRoleByType?roleType={0}";
		/// <summary>
		/// This is equal in host, path and items to SeasonPass_GetDailyTaskList.
		/// dailyTask_getReward likewise equals SeasonPass_GetDailyTaskReward.
		/// </summary>
		public static readonly string dailyTask_getList = WKApiGameServer + "/dailyTask/list";
		public static readonly string dailyTask_getReward = WKApiGameServer + "/dailyTask/reward?taskId={0}";

		public static string WKShopCoinList = yApiDomain + "/shop/coinsList?format=json";
		/// <summary>
		/// The coin purchase passes money and price as the first and second items on yapi.
		/// </summary>
		public static string WKShopBuyCoins = yApiDomain + "/shop/buyCoins?format=json&money={0}&price={1}";
		public static string GetShopGoods = WKApiGameServer + "/shop/v2/getShopGoods?shopType={0}&targetUserId={1}";
		public static string ShopBuyItem = WKApiGameServer + "/shop/v2/buyProp?sn={0}";
		public static string GetMonthCardReward = WKApiGameServer + "/shop/v2/takeMonthCardReward?sn={0}";
		public static string GetSvgaInfo = WKApiGameServer + "/shop/v2/getAnimation?id={0}";
		public static string GetShopMonthCardRed = WKApiGameServer + "/shop/v2/getMonthCardRedDot";
		public static string GetPlayerMidUserInfo = WKApiGameServer + "/home/v3/homeUser";
		public static string GetPlayerMidHomeInfo = WKApiGameServer + "/home/v3/unityHomeData";
		public static string WKAnswerInfo = WKApiGameServer + "/howToPlay/tests?roomNum={0}&roomType={1}";
		/// <summary>
		/// The answers item is inserted as given into the query string.
		/// </summary>
		public static string WKAnswerSubmit = WKApiGameServer + "/howToPlay/submit?answers={0}";
		public static string WKAnswerResult = WKApiGameServer + "/howToPlay/result?ispass={0}";
		/// <summary>
		/// This page address takes no format items. Its fixed flags are full_screen=1 and
		/// entrance_type=77.
		/// </summary>
		public static string AnswerWebUrl = "https://y" + suffix_2 + ".platform.example/langrensha_answer?full_screen=1&entrance_type=77";
		public static string AnswerGetCourseModules = WkApiDomain2 + "/gameCourse/getUserCourseModules";
		public static string AnswerWitchModuleVideo = WkApiDomain2 + "/gameCourse/witchModuleVideo?moduleType={0}";
		public static string AnswerGetQts = WkApiDomain2 + "/gameCourse/getAnswerQts?moduleType={0}";
		public static string AnswerSubmitOneQt = WkApiDomain2 + "/gameCourse/answerQt?qtId={0}&answerId={1}";
		public static string AnswerGiveUp = WkApiDomain2 + "/gameCourse/answerGiveUp";
		public static string AnswerComplete = WkApiDomain2 + "/gameCourse/answerComplete?moduleType={0}";
		public static string MsgFilterUrl = yApiDomain + "/Check/imAuthV3?format=json";
		public static string AddAttention = yApiDomain + "/Attention/add?format=json&teacherid={0}";
		/// <summary>
		/// The path segment is written as given. Requests use exactly this text, so it must not be
		/// changed to match AddAttention without matching the server.
		/// </summary>
		public static string CancelAttention = yApiDomain + "/Attention/cencel?format=json&teacherid={0}";
		public static string GetExpressionFavoritesList = yApiDomain + "/playface/getlist?page={0}";
		public static string GetExpressionList = yApiDomain + "/playface/getlistbytype?type_id={0}";
		public static string GetExpressionTypeMenu = yApiDomain + "/playface/showmenu?newVersion=2";
		public static string GET_USER_INFO = papiDomain + "/Chatroom/getUserInfo?format=json";
		public static string QianDao = "https://y" + suffix_2 + ".platform.example/events/wolfsign";
		public static string ShowLeaderInvite = WkApiDomain2 + "/userinvite/checkInvite?format=json&uid={0}";
		/// <summary>
		/// The friend-list items are fid, cid, position and fleet_type. SendLeaderInvite on the
		/// next line reorders them, putting fleet_type first and adding uid.
		/// </summary>
		public static string GetLeaderInviteFriendList = yApiDomain + "/userinvite/getUserList?format=json&fid={0}&cid={1}&position={2}&fleet_type={3}";
		public static string SendLeaderInvite = yApiDomain + "/userinvite/sendInvite?format=json&fleet_type={0}&fid={1}&cid={2}&uid={3}&position={4}";
		/// <summary>
		/// The online-status update goes to the wk-api host and takes roomId and onlineStatus.
		/// </summary>
		public static string UpdateOnlineStatus = WkApiDomain + "/offlineRoom/updateOnlineStatus?roomId={0}&onlineStatus={1}";
		public static string InviteFriendList = yApiDomain + "/gamesource/getFriends?format=json&fid={0}";
		public static string SendInviteIm = yApiDomain + "/gamesource/sendInviteIm?format=json&fid={0}&cid={1}&uid={2}";
		/// <summary>
		/// The chat invite takes a cids item first and fid second, while SendInviteIm takes fid,
		/// cid and uid.
		/// </summary>
		public static string SendInviteChat = yApiDomain + "/gamesource/sendInviteChat?format=json&cids={0}&fid={1}";
		public static string SendInviteWX = yApiDomain + "/share/getContent?format=json&fid={0}";

		public static string SeasonPass_GetHomeData = WKApiGameServer + "/passport/grow/homeData";
		/// <summary>
		/// The passport level is the only item. Buying score on SeasonPass_BuyPassportScore takes
		/// count and toUserId instead.
		/// </summary>
		public static string SeasonPass_BuyPassport = WKApiGameServer + "/passport/grow/buyPassport?passportLevel={0}";
		public static string SeasonPass_GetRewards = WKApiGameServer + "/passport/grow/takeRewards";
		public static readonly string SeasonPass_GetDailyTaskList = WKApiGameServer + "/dailyTask/list";
		public static readonly string SeasonPass_GetDailyTaskReward = WKApiGameServer + "/dailyTask/reward?taskId={0}";
		public static string SeasonPass_GetSeasonTaskList = WKApiGameServer + "/season/task/list";
		public static string SeasonPass_GetSeasonTaskReward = WKApiGameServer + "/season/task/reward?taskId={0}";
		public static string SeasonPass_GetSeasonRedPoint = WKApiGameServer + "/passport/grow/getPassportRedDot";
		public static string SeasonPass_GetSeasonInfo = WKApiGameServer + "/season/getSeasonInfo";
		public static string SeasonPass_BuyPassportScore = WKApiGameServer + "/passport/grow/buyPassportScore?count={0}&toUserId={1}";
		public static string SeasonPass_GetBoxRewards = WKApiGameServer + "/passport/grow/takeBoxRewards";
		/// <summary>
		/// This y-host page is built inline like the others and takes no format items.
		/// </summary>
		public static string CaptainScore = "https://y" + suffix_2 + ".platform.example/setscore_list?full_screen=1";

		public static string ThreeDayPackage_GetPackageBtnData = WKApiGameServer + "/package/getHomeSignPackBtn";
		/// <summary>
		/// The sign-pack home data takes the activity id. The reward call on the next line adds
		/// packageId as {1}.
		/// </summary>
		public static string ThreeDayPackage_GetPackageHomeData = WKApiGameServer + "/package/getHomeShowSignPackages?format=json&signPackActId={0}";
		public static string ThreeDayPackage_GetPackageReward = WKApiGameServer + "/package/recSignPackageReward?format=json&signPackActId={0}&packageId={1}";

		/// <summary>
		/// The contest home, sign-up, revive, reward and click-record calls take no format items.
		/// </summary>
		public static string JinBiaoSai_GetHomeData = WKApiGameServer + "/gameContest/homeData";
		public static string JinBiaoSai_SignUp = WKApiGameServer + "/gameContest/signUp";
		public static string JinBiaoSai_Revive = WKApiGameServer + "/gameContest/revive";
		public static string JinBiaoSai_TakeRewards = WKApiGameServer + "/gameContest/takeRewards";
		public static string JinBiaoSai_RecordRed = WKApiGameServer + "/gameContest/recordClickEvent";
		public static string LangWangSai_GetHomeData = WKApiGameServer + "/monthlyMatch/homeDataV2";
		public static string LangWangSai_TakeOtherRewards = WKApiGameServer + "/monthlyMatch/takeRewardsV2";
		public static string LangWangSai_RequestGoGame = WKApiGameServer + "/monthlyMatch/team/goGame";
		public static string HaoHuaShengYan_GetHomeData = WKApiGameServer + "/roomCompetition/homeDataByUnity";
		public static string HaoHuaShengYan_TakeRewards = WKApiGameServer + "/roomCompetition/takeRewards";
		public static string HaoHuaShengYan_SignUp = WKApiGameServer + "/roomCompetition/team/signUp";
		public static string HaoHuaShengYan_GetMemberList = WKApiGameServer + "/roomCompetition/team/getAvailableRoomMembers";
		public static string HaoHuaShengYan_BackChatRoom = WKApiGameServer + "/roomCompetition/team/getMatchChatroom";
		/// <summary>
		/// The match id is the only item for both starting a game and reading member info.
		/// </summary>
		public static string HaoHuaShengYan_StartGameSignUp = WKApiGameServer + "/roomCompetition/team/goGame?matchId={0}";
		public static string HaoHuaShengYan_GetMembersInfo = WKApiGameServer + "/roomCompetition/team/getCurrWeekMatchMemberInfos?matchId={0}";
		public static string SaiShi_GetHonorInfo = WkApiDomain2 + "/match/honor/banner";
		public static string SaiShi_GetHonorRankData = WkApiDomain2 + "/match/honor/rankData";
		public static string SaiShi_GetHonorEnterState = WkApiDomain2 + "/match/honor/enterState";
		/// <summary>
		/// Apart from the list call here, every contest-pass call takes seasonId as {0}. The task
		/// reward adds taskId and the purchase adds passportLevel as {1}.
		/// </summary>
		public static string JinBiaoSaiTXZ_PassPortList = WKApiGameServer + "/gameContest/passport/grow/list";
		public static string JinBiaoSaiTXZ_PassPortHomeData = WKApiGameServer + "/gameContest/passport/grow/homeData?seasonId={0}";
		public static string JinBiaoSaiTXZ_GetTaskReward = WKApiGameServer + "/gameContest/passport/grow/takeTaskReward?seasonId={0}&taskId={1}";
		public static string JinBiaoSaiTXZ_GetSeasonTaskList = WKApiGameServer + "/gameContest/passport/grow/getPassportTask?seasonId={0}";
		public static string JinBiaoSaiTXZ_BuyPassport = WKApiGameServer + "/gameContest/passport/grow/buyPassport?seasonId={0}&passportLevel={1}";
		public static string JinBiaoSaiTXZ_GetRewards = WKApiGameServer + "/gameContest/passport/grow/takeRewards?seasonId={0}";
		public static string JinBiaoSaiTXZ_GetSeasonRedPoint = WKApiGameServer + "/gameContest/passport/grow/getPassportRedDot?seasonId={0}";

		/// <summary>
		/// This is the last papi endpoint in the class, with apiver=3 fixed.
		/// </summary>
		public static string LUXURY_GET_ROOM_INFO = papiDomain + "/Agora/appv2info?apiver=3&format=json";
		public static string GetLuxurySaijiRuleList = WkApiDomain2 + "/permanent/home/activity/config";
		/// <summary>
		/// This is equal to SeasonPass_GetSeasonInfo in host, path and items.
		/// </summary>
		public static string GetSeasonInfo = WKApiGameServer + "/season/getSeasonInfo";
		public static string GetUserGameInfo = WKApiGameServer + "/user/getUserGameInfo";
		/// <summary>
		/// The season rank uses the wk-api host, while the neighbouring season calls use game-api
		/// or the game server.
		/// </summary>
		public static string SeasonRank = WkApiDomain + "/season/rank";
		/// <summary>
		/// rankId precedes seasonNum.
		/// </summary>
		public static string GetSeasonPersonalRank = WkApiDomain2 + "/season/getMyRankInfo?rankId={0}&seasonNum={1}";
		public static string GetSeasonTaskInfo = WkApiDomain2 + "/season/getTaskInfo?taskId={0}";
		public static string GetSeasonTaskReward = WkApiDomain2 + "/season/sendTaskReward?taskId={0}&isTeacher={1}";
		public static string LuxurySaiji_GetMatchRooms = WKApiGameServer + "/match/getMatchRooms";
		public static string GetChooseTableToggleList = WKApiGameServer + "/gameType/banner";
		public static string GetChooseTableList = WKApiGameServer + "/gameType/list?itemType={0}";
		public static string GetCommonPictureTips = WKApiGameServer + "/pop/up/info?popId={0}&roomId={1}";
		public static string ConfirmPictureTips = WKApiGameServer + "/pop/up/confirm?popId={0}";
		public static string GetQuickMatchingCost = WkApiDomain2 + "/permanent/quickMatchCost?roomId={0}";
		public static string QuickMatching = WkApiDomain2 + "/permanent/quickMatch?roomId={0}&coins={1}";
		public static string Achievement_GetHomeData = WkApiDomain2 + "/cj/getUserCjs";
		public static string Achievement_GetReward = WkApiDomain2 + "/cj/takeReward";
		public static string GetDuanweiRewardShow = WkApiDomain2 + "/season/level/reward";
		public static string GetPassportBannerList = WKApiGameServer + "/passport/themeGrow/banners";
		public static string GetPassportRewards = WKApiGameServer + "/passport/themeGrow/takeRewards?actType={0}&passportSn={1}";
		/// <summary>
		/// This template fixes passportLevel=1 and takes actType, passportSn and toUserId. The
		/// reward call above takes only the first two.
		/// </summary>
		public static string CheckPassportStatus = WKApiGameServer + "/passport/themeGrow/buyPassport?actType={0}&passportSn={1}&passportLevel=1&toUserId={2}";
		public static string GetPassportDuanweiData = WKApiGameServer + "/passport/ratingGrow/homeData";
		public static string GetPassportDuanweiRewards = WKApiGameServer + "/passport/ratingGrow/takeRewards";
		/// <summary>
		/// The rating passport purchase leaves the level to the caller as {0}, with toUserId at
		/// {1}.
		/// </summary>
		public static string CheckPassportDuanweiStatus = WKApiGameServer + "/passport/ratingGrow/buyPassport?passportLevel={0}&toUserId={1}";
		public static string GetPassportTypesData = WKApiGameServer + "/passport/themeGrow/homeData?passportSn={0}";
		public static string BuyPassportLevel = WKApiGameServer + "/passport/themeGrow/buyPassportScore?passportSn={0}&count={1}";
		public static string GetPassportGiftListByUserId = WKApiGameServer + "/passport/themeGrow/passInfo?toUserId={0}";
		public static string GetLogicPassportData = WKApiGameServer + "/table/activity/homeData?sn={0}";
		/// <summary>
		/// The back-sign call takes sn and level in that order.
		/// </summary>
		public static string SignLogicPassport = WKApiGameServer + "/table/activity/backSign?sn={0}&level={1}";
		public static string GetMissionList = WKApiGameServer + "/mission/list?actSn={0}&actType={1}";
		/// <summary>
		/// Mission rewards add sn as {2} after the same actSn and actType used by the mission list.
		/// </summary>
		public static string GetMissionReward = WKApiGameServer + "/mission/takeReward?actSn={0}&actType={1}&sn={2}";
		public static string GetShareFriendList = WKApiGameServer + "/friend/gameShareFriendList";
		public static string GetShareSuccessReward = WkApiDomain2 + "/gameShare/shareCallBack";
		public static string SharePermanentRoomList = WkApiDomain2 + "/permanent/sharePermanentRoomList";
	}
