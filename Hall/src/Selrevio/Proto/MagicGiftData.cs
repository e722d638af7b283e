/*
 * Maps the magic-gift replies with Newtonsoft.Json. MagicGiftResponse wraps a list of
 * MagicGiftItemResponse entries, and MagicGiftInfoResponse wraps a single
 * MagicGiftInfoDataResponse whose contentArr holds text pieces, each paired with a color string.
 * Both wrappers share the same error and error_msg keys beside data.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
	public class MagicGiftResponse
	{
		//获取数据接口返回码
		[Newtonsoft.Json.JsonProperty("error")]
		public int error { get; set; }
		// 返回错误信息
		[Newtonsoft.Json.JsonProperty("error_msg")]
		public string error_msg { get; set; }
		// 返回具体数据
		[Newtonsoft.Json.JsonProperty("data")]
		public List<MagicGiftItemResponse> data { get; set; }

	}

	public class ContentArrResponse
	{
		[Newtonsoft.Json.JsonProperty("txt")] 
		public string txt { get; set; }
		
		[Newtonsoft.Json.JsonProperty("color")] 
		public string color { get; set; }
	}

	public class MagicGiftInfoDataResponse
	{
		[Newtonsoft.Json.JsonProperty("diamond")]
		public int diamond { get; set; }
		
		/// <summary>
		/// diamond and number each come with a parallel string form. Each form is read from its own
		/// key, and nothing here keeps the int and the string in step.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("diamond_str")]
		public string diamond_str { get; set; }

		[Newtonsoft.Json.JsonProperty("number")]
		public int number { get; set; }
		
		[Newtonsoft.Json.JsonProperty("number_str")]
		public string number_str { get; set; }

		/// <summary>
		/// The key is spelled glod_num, unlike gold_total and gold_process. The attribute must keep
		/// this spelling or the value no longer binds and stays 0.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("glod_num")]
		public int glod_num { get; set; }

		[Newtonsoft.Json.JsonProperty("unit_price")]
		public int unit_price { get; set; }

		[Newtonsoft.Json.JsonProperty("gold_total")]
		public int gold_total { get; set; }

		/// <summary>
		/// Typed object, so Newtonsoft stores a JSON object or array here as a JToken and a scalar
		/// as a plain value. Readers must cast or convert it themselves.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("gold_process")]
		public object gold_process { get; set; }

		[Newtonsoft.Json.JsonProperty("contentArr")]
		public List<ContentArrResponse> contentArr { get; set; }

		[Newtonsoft.Json.JsonProperty("remark")]
		public string remark { get; set; }

		[Newtonsoft.Json.JsonProperty("is_hit")]
		public int is_hit { get; set; }

		[Newtonsoft.Json.JsonProperty("hit_tips")]
		public string hit_tips { get; set; }
	}
	
	public class MagicGiftInfoResponse
	{
		//获取数据接口返回码
		[Newtonsoft.Json.JsonProperty("error")]
		public int error { get; set; }
		// 返回错误信息
		[Newtonsoft.Json.JsonProperty("error_msg")]
		public string error_msg { get; set; }
		// 返回具体数据
		[Newtonsoft.Json.JsonProperty("data")]
		public MagicGiftInfoDataResponse data { get; set; }

	}
}
