/*
 * Models a user's main page data and a patron list for Newtonsoft.Json. UserMainData gathers one
 * charm, one vip_info and one user_info object, plus lists of skills, awards and labels, each a
 * small class of its own. RootUserMainPatronData is a separate reply that wraps
 * UserMainPatronDatum entries with error fields and a rule text. UserMainGroupDatum describes a
 * group with its room and flag fields. Keys are bound by their JsonProperty strings, so the
 * spellings must stay as written.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
	public class UserMainAward
	{
		/// <summary>
		/// type is a string tag rather than an int, and num is paired with the text in unit.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("type")]
		public string type { get; set; }
		
		[Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }
		
		[Newtonsoft.Json.JsonProperty("icon")]
		public string icon { get; set; }
		
		[Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }
		
		[Newtonsoft.Json.JsonProperty("num")]
		public int num { get; set; }
		
		[Newtonsoft.Json.JsonProperty("unit")]
		public string unit { get; set; }	
	}
	
	public class UserMainCharm
	{
		/// <summary>
		/// Current values sit beside next-level values: charmLevel and charmIcon beside
		/// nextcharmLevel and nextcharmIcon, with nextTotal alongside. Nothing here computes any of
		/// them, and each attribute must keep its own spelling.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("charmBaseScore")]
		public int charmBaseScore { get; set; }
		
		[Newtonsoft.Json.JsonProperty("charmScore")]
		public int charmScore { get; set; }
		
		[Newtonsoft.Json.JsonProperty("charmIcon")]
		public int charmIcon { get; set; }
		
		[Newtonsoft.Json.JsonProperty("charmLevel")]
		public int charmLevel { get; set; }
		
		[Newtonsoft.Json.JsonProperty("nextCharmName")]
		public string nextCharmName { get; set; }
		
		[Newtonsoft.Json.JsonProperty("nextTotal")]
		public int nextTotal { get; set; }
		
		[Newtonsoft.Json.JsonProperty("nextcharmIcon")]
		public int nextcharmIcon { get; set; }
		
		[Newtonsoft.Json.JsonProperty("nextcharmLevel")]
		public int nextcharmLevel { get; set; }
		
		/// <summary>
		/// tempCharmLevel is a string although charmLevel is an int, and nextCharmIconNew is a
		/// string beside the int icon fields. A JSON number still converts into these string
		/// properties.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("tempCharmLevel")]
		public string tempCharmLevel { get; set; }
		
		[Newtonsoft.Json.JsonProperty("nextCharmIconNew")]
		public string nextCharmIconNew { get; set; }		
	}

	public class UserMainLabelData
	{
		[Newtonsoft.Json.JsonProperty("label_id")]
		public int label_id { get; set; }
		
		[Newtonsoft.Json.JsonProperty("label_name")]
		public string label_name { get; set; }		
	}
	
	public class UserMainPatronDatum
	{
		[Newtonsoft.Json.JsonProperty("uid")]
		public int uid { get; set; }

		[Newtonsoft.Json.JsonProperty("name")]
		public string name { get; set; }

		[Newtonsoft.Json.JsonProperty("playvip")]
		public int playvip { get; set; }

		/// <summary>
		/// score arrives as a string, so sorting patrons by it compares text unless it is parsed
		/// first. For example, "9" sorts after "10" as text.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("score")]
		public string score { get; set; }

		[Newtonsoft.Json.JsonProperty("medal")]
		public string medal { get; set; }

		[Newtonsoft.Json.JsonProperty("vip_icon")]
		public string vip_icon { get; set; }

		[Newtonsoft.Json.JsonProperty("avatar")]
		public string avatar { get; set; }
	}

	/// <summary>
	/// Unlike UserMainData, it has its own error and error_msg keys, and rule_desc sits beside the
	/// list rather than inside each entry.
	/// </summary>
	public class RootUserMainPatronData
	{
		//获取数据接口返回码
		[Newtonsoft.Json.JsonProperty("error")]
		public int error { get; set; }

		// 返回错误信息
		[Newtonsoft.Json.JsonProperty("error_msg")]
		public string error_msg { get; set; }

		// 返回具体数据
		[Newtonsoft.Json.JsonProperty("data")]
		public List<UserMainPatronDatum> data { get; set; }
	
		//垫佣规则
		[Newtonsoft.Json.JsonProperty("rule_desc")]
		public string rule_desc { get; set; }
	}

	public class UserMainGroupDatum
	{
		[Newtonsoft.Json.JsonProperty("id")]
		public int id { get; set; }

		[Newtonsoft.Json.JsonProperty("parentId")]
		public int parentId { get; set; }

		[Newtonsoft.Json.JsonProperty("members")]
		public int members { get; set; }

		[Newtonsoft.Json.JsonProperty("posts")]
		public int posts { get; set; }

		[Newtonsoft.Json.JsonProperty("groupName")]
		public string groupName { get; set; }

		[Newtonsoft.Json.JsonProperty("groupDesc")]
		public string groupDesc { get; set; }

		[Newtonsoft.Json.JsonProperty("groupStatus")]
		public int groupStatus { get; set; }

		[Newtonsoft.Json.JsonProperty("groupCover")]
		public string groupCover { get; set; }

		/// <summary>
		/// groupNotice, chatroomDesc and roomInfoVo are typed object, so Newtonsoft stores JSON
		/// objects and arrays in them as JToken values and scalars as plain values. Readers must
		/// cast or convert them.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("groupNotice")]
		public object groupNotice { get; set; }

		[Newtonsoft.Json.JsonProperty("chatroomDesc")]
		public object chatroomDesc { get; set; }

		[Newtonsoft.Json.JsonProperty("roomInfoVo")]
		public object roomInfoVo { get; set; }

		[Newtonsoft.Json.JsonProperty("fansName")]
		public string fansName { get; set; }

		/// <summary>
		/// roomId is an int, while roomInfoVo keeps the raw room value, and each is filled from its
		/// own key.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("roomId")]
		public int roomId { get; set; }

		/// <summary>
		/// isFollow, isGroupManager, isBlack and userAuth are int flags, and a missing key reads as
		/// 0.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("isFollow")]
		public int isFollow { get; set; }

		[Newtonsoft.Json.JsonProperty("isGroupManager")]
		public int isGroupManager { get; set; }

		[Newtonsoft.Json.JsonProperty("isBlack")]
		public int isBlack { get; set; }

		[Newtonsoft.Json.JsonProperty("userAuth")]
		public int userAuth { get; set; }
	}
	
	public class UserMainData
	{
		[Newtonsoft.Json.JsonProperty("is_teacher")]
		public int is_teacher { get; set; }
		
		[Newtonsoft.Json.JsonProperty("charm")]
		public UserMainCharm charm { get; set; }
		
		[Newtonsoft.Json.JsonProperty("skill")]
		public List<UserMainSkill> skill { get; set; }

		[Newtonsoft.Json.JsonProperty("vip_info")]
		public UserMainVipInfo vip_info { get; set; }

		[Newtonsoft.Json.JsonProperty("award")]
		public List<UserMainAward> award { get; set; }

		[Newtonsoft.Json.JsonProperty("user_info")]
		public UserMainUserInfo user_info { get; set; }

		[Newtonsoft.Json.JsonProperty("label_list")]
		public List<UserMainLabelData> label_list { get; set; }

		[Newtonsoft.Json.JsonProperty("is_uid")]
		public int is_uid { get; set; }
	}

	public class UserMainSkill
	{
		[Newtonsoft.Json.JsonProperty("game_name")]
		public string game_name { get; set; }

		[Newtonsoft.Json.JsonProperty("app_icon")]
		public string app_icon { get; set; }

		[Newtonsoft.Json.JsonProperty("speech")]
		public string speech { get; set; }

		/// <summary>
		/// This is the same speech and speech_durtion pair as on UserHomePageData, here carried per
		/// skill entry.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("speech_durtion")]
		public int speech_durtion { get; set; }

		[Newtonsoft.Json.JsonProperty("grading")]
		public string grading { get; set; }

		[Newtonsoft.Json.JsonProperty("desc")]
		public string desc { get; set; }
	}

	public class UserMainUserInfo
	{
		/// <summary>
		/// birthday stays a string while height and weight are ints here, unlike the string fields
		/// of UserInfoEditData. A JSON string holding digits such as "170" still converts into
		/// these ints, but other text throws during deserialization.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("birthday")]
		public string birthday { get; set; }

		[Newtonsoft.Json.JsonProperty("height")]
		public int height { get; set; }

		[Newtonsoft.Json.JsonProperty("weight")]
		public int weight { get; set; }

		[Newtonsoft.Json.JsonProperty("profession")]
		public string profession { get; set; }

		[Newtonsoft.Json.JsonProperty("interest")]
		public string interest { get; set; }

		[Newtonsoft.Json.JsonProperty("playvip")]
		public int playvip { get; set; }

		[Newtonsoft.Json.JsonProperty("playhonor")]
		public int playhonor { get; set; }

		[Newtonsoft.Json.JsonProperty("constellation")]
		public string constellation { get; set; }
	}

	public class UserMainVipInfo
	{
		/// <summary>
		/// Each current value has a next-level counterpart: devoteLevel with nextDevoteLevel,
		/// devoteScore with nextDevoteScore, and devoteLevelIcon with nextDevoteLevelIcon. Nothing
		/// here computes one from the other.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("devoteBaseScore")]
		public int devoteBaseScore { get; set; }

		[Newtonsoft.Json.JsonProperty("devoteLevel")]
		public int devoteLevel { get; set; }

		[Newtonsoft.Json.JsonProperty("devoteLevelIcon")]
		public string devoteLevelIcon { get; set; }

		[Newtonsoft.Json.JsonProperty("nextLevelName")]
		public string nextLevelName { get; set; }

		[Newtonsoft.Json.JsonProperty("devoteScore")]
		public int devoteScore { get; set; }

		[Newtonsoft.Json.JsonProperty("nextDevoteLevel")]
		public int nextDevoteLevel { get; set; }

		[Newtonsoft.Json.JsonProperty("nextDevoteLevelIcon")]
		public string nextDevoteLevelIcon { get; set; }

		[Newtonsoft.Json.JsonProperty("nextDevoteScore")]
		public int nextDevoteScore { get; set; }
	}
}
