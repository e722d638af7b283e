/*
 * Data shapes that Json.NET fills from JSON replies about magic items, using each [JsonProperty]
 * name as the JSON key. OpenMagicResponse is the main record and nests a list of MagicUidResponse
 * entries under "uids". MagicRecordResponse stands alone and is not referenced by the other two
 * types.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Json.NET sets each property through its public setter. Keys absent from the JSON leave ints at 0
/// and strings or lists at null, so a 0 here cannot be told apart from a missing field.
/// </summary>
public class OpenMagicResponse
{
	/// <summary>
	/// An explicit JSON null for any int property in this class makes Json.NET throw rather than
	/// store 0, because int is not nullable.
	/// </summary>
	[JsonProperty("id")] public int id { get; set; }

	[JsonProperty("title")] public string title { get; set; }

	[JsonProperty("pic")] public string pic { get; set; }

	[JsonProperty("gold_pic")] public string gold_pic { get; set; }

	[JsonProperty("gifpic")] public string gifpic { get; set; }
	[JsonProperty("intro")] public string intro { get; set; }

	[JsonProperty("price")] public int price { get; set; }

	[JsonProperty("charm_score")] public int charm_score { get; set; }

	[JsonProperty("diamond")] public int diamond { get; set; }

	[JsonProperty("uuid")] public int uuid { get; set; }

	[JsonProperty("tuid")] public int tuid { get; set; }

	[JsonProperty("create_time")] public int create_time { get; set; }

	[JsonProperty("app_gif")] public string app_gif { get; set; }

	[JsonProperty("show_type")] public int show_type { get; set; }

	[JsonProperty("giftime")] public int giftime { get; set; }

	[JsonProperty("type")] public int type { get; set; }

	[JsonProperty("self")] public int self { get; set; }

	[JsonProperty("box_num")] public int box_num { get; set; }

	[JsonProperty("box_name")] public string box_name { get; set; }


	[JsonProperty("video_pc_url")] public string video_pc_url { get; set; }

	[JsonProperty("video_app_url")] public string video_app_url { get; set; }

	[JsonProperty("video_sound")] public int video_sound { get; set; }

	[JsonProperty("video_type")] public int video_type { get; set; }

	[JsonProperty("tips_type")] public int tips_type { get; set; }

	[JsonProperty("vap_pc_url")] public string vap_pc_url { get; set; }

	[JsonProperty("vap_pc_config")] public string vap_pc_config { get; set; }

	[JsonProperty("vap_app_url")] public string vap_app_url { get; set; }

	[JsonProperty("vap_app_md5")] public string vap_app_md5 { get; set; }

	[JsonProperty("gift_type")] public int gift_type { get; set; }

	/// <summary>
	/// Stays null when "uids" is missing or null, and becomes an empty list for [], so callers
	/// should check for null before iterating.
	/// </summary>
	[JsonProperty("uids")] public List<MagicUidResponse> uids { get; set; }

	[JsonProperty("tid")] public int tid { get; set; }
}

public class MagicRecordResponse
{
	[JsonProperty("dates")] public string dates { get; set; }

	[JsonProperty("icon")] public string icon { get; set; }

	[JsonProperty("icon_num")] public int icon_num { get; set; }

	[JsonProperty("gift")] public string gift { get; set; }

	[JsonProperty("gift_num")] public int gift_num { get; set; }
}

/// <summary>
/// One entry of OpenMagicResponse.uids, filled by the same key-to-property mapping.
/// </summary>
public class MagicUidResponse
{
	[JsonProperty("uid")] public int uid { get; set; }

	[JsonProperty("nickname")] public string nickname { get; set; }

	[JsonProperty("num")] public int num { get; set; }

	[JsonProperty("color")] public string color { get; set; }
}
