/*
 * Maps the list of songs already ordered in a KTV room; each entry gives the order id, song code,
 * title, singer and who ordered it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio
{
	public class KTVOrderSongsData
	{
		[JsonProperty("order_list")]
		public List<KTVOrderSongData> OrderSongList;//已点的歌
	}
	
	public class KTVOrderSongData
	{
		[JsonProperty("order_id")]
		public int OrderID;//已点歌曲订单id
		
		[JsonProperty("song_code")]
		public string SongCode;//歌曲id
		
		[JsonProperty("name")]
		public string Name;//曲名
		
		[JsonProperty("singer")]
		public string Singer;//歌手
		
		[JsonProperty("uid")]
		public string Uid;//点歌者uid
		
		[JsonProperty("nickanme")]
		public string NickName;//点歌者昵称
		
		/// <summary>
		/// This write-only private setter lets both "nickanme" and "nickname" fill NickName. A null
		/// here leaves NickName untouched, and if both keys carry values the one later in the JSON
		/// wins.
		/// </summary>
		[JsonProperty("nickname")]
		private string NickNameKey { set { if (value != null) NickName = value; } }
		
		[JsonProperty("avatar")]
		public string Avatar;//点歌者头像
		
		[JsonProperty("status")]
		public int Status;//是否在看，0=在看
	}
}
