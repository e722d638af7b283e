/*
 * Holds the reply to a gift auction bid, read by Newtonsoft.Json from the keys named in each
 * JsonProperty attribute. AucGiftData carries the bid state, the highest bid and its bidder, and
 * uids lists each bidder with the count they put in.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
	public class AucGiftData
	{
		//竞拍状态 1可竞拍  0 已竞拍  2竞拍失败 
		[Newtonsoft.Json.JsonProperty("state")]
		public int state { get; set; }

		//接口返回消息
		[Newtonsoft.Json.JsonProperty("msg")]
		public string msg { get; set; }

		//最大值   
		[Newtonsoft.Json.JsonProperty("max_num")]
		public int max_num { get; set; }

		//竞拍该礼物最大值人UId   
		[Newtonsoft.Json.JsonProperty("max_uid")]
		public int max_uid { get; set; }

		//实际竞拍礼物数量
		[Newtonsoft.Json.JsonProperty("less_num")]
		public int less_num { get; set; }

		//竞拍该礼物最大值人昵称，如果为0显示空   
		[Newtonsoft.Json.JsonProperty("max_msg")]
		public string max_msg { get; set; }

		/// <summary>
		/// Stays null when the reply has no uids key, while an empty JSON array gives an empty
		/// list.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("uids")]
		public List<AucItemUid> uids { get; set; }
	}

	public class AucItemUid
	{
		[Newtonsoft.Json.JsonProperty("uid")]
		public int uid { get; set; }

		//拍卖该的道具数量   
		[Newtonsoft.Json.JsonProperty("num")]
		public int num { get; set; }
	}
}
