/*
 * Static client-side lookup tables: string and record ids, skill id lists, tab layouts for two
 * shop menus, and string keys for share positions and channels. Every field is a static collection
 * created at type load. The public ones can be changed by any caller.
 */
using System.Collections.Generic;
using WolfKill;

public static class ConfigClient
{
	/// <summary>
	/// Public and mutable, so a change made anywhere is seen by every reader.
	/// </summary>
	public static Dictionary<int, int> kShowRecordDic = new Dictionary<int, int>()
	{
		{1, 2010001},
		{2, 2020021}
	};
	
	/// <summary>
	/// Keys are only ordinals. Lookups go through GetShowRecordAnim, which checks values only.
	/// </summary>
	private static Dictionary<int, int> kShowRecordAnimDic = new Dictionary<int, int>()
	{
		{1, 10160074},//第一晚
		{2, 10160184},//复活
		{3, 10160190},//死亡
		{4, 10160216},//转阵(警察)
		{5, 10160217},//转阵(间谍)
		{6, 10160228},//桔梗花悔恨
		{7, 10160243},//跟踪者转职
	};
	
	/// <summary>
	/// Maps skill ids to result string ids and is read only through GetSkillResultStrId.
	/// </summary>
	private static Dictionary<int, int> kSkillResultStrDic = new Dictionary<int, int>()
	{
		{20653, 10160175},
		{20654, 10160176},
	};
	
	public static Dictionary<int, string> kReplaySpecialSkillDic = new Dictionary<int, string>()
	{
		{20682, "roleReviewIcon_2068"},//外交官
	};
	

	/// <summary>
	/// ContainsValue scans every entry and ignores keys, so it answers whether strId is one of the
	/// listed string ids.
	/// </summary>
	public static bool GetShowRecordAnim(int strId)
	{
		return kShowRecordAnimDic.ContainsValue(strId);
	}

	/// <summary>
	/// Returns -1 for any skill id not in the table.
	/// </summary>
	public static int GetSkillResultStrId(int skillId)
	{
		int strId;
		if (kSkillResultStrDic.TryGetValue(skillId, out strId))
		{
			return strId;
		}
		return -1;
	}

	public static List<int> boomOrShootOneList = new List<int>() { 30441, 30412, 10601 };
	public static List<int> autoClickSkillList = new List<int>() { 10703 };
	public static List<int> kSpecialEmojiIds = new List<int>() { 204, 467, 473 };
	
	/// <summary>
	/// Every tab shares toggleId 1000, and toggleIdx 0 to 3 tells them apart, so the indexes must
	/// stay unique and in order.
	/// </summary>
	public static WKMenuConfigData kMenuConf_Normal = new WKMenuConfigData()
	{
		menuItems = new List<WKMenuConfigData.MenuItemData>()
		{
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 0,
				toggleName = "推荐"
			},
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 1,
				toggleName = "月卡"
			},
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 2,
				toggleName = "道具"
			},
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 3,
				toggleName = "赠送"
			}
		}
	};

	/// <summary>
	/// The first two tabs match the normal menu, but the third tab differs and there is no fourth.
	/// </summary>
	public static WKMenuConfigData kMenuConf_Gift = new WKMenuConfigData()
	{
		menuItems = new List<WKMenuConfigData.MenuItemData>()
		{
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 0,
				toggleName = "推荐"
			},
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 1,
				toggleName = "月卡"
			},
			new WKMenuConfigData.MenuItemData
			{
				toggleId = 1000,
				toggleIdx = 2,
				toggleName = "通行证"
			},
		}
	};

	/// <summary>
	/// Maps each share type to the string key sent for it. A type not listed here raises
	/// KeyNotFoundException on indexer access.
	/// </summary>
	public static Dictionary<eShareType, string> kSharePosDic = new Dictionary<eShareType, string>()
	{
		{eShareType.Achievement, "achieve"},
		{eShareType.StarUp, "star"},//晋升
		{eShareType.RankLv, "rank"},//段位
	};
	
	/// <summary>
	/// Maps each share channel to its string key, including saving an image locally.
	/// </summary>
	public static Dictionary<eShareChannel, string> kShareChannelDic = new Dictionary<eShareChannel, string>()
	{
		{eShareChannel.Friend, "friends"},//好友
		{eShareChannel.WeChat, "wechat"},//朋友圈
		{eShareChannel.QQ, "qq"},//QQ空间
		{eShareChannel.Luxury, "luxury_room_chat"},//豪华房1
		{eShareChannel.SavePng, "save"},//保存图片
	};
    
}
