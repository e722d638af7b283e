/*
 * Maps the sub_tab array of song categories, each a display name with a numeric sub_type code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Selrevio
{
	public class SongTypeInfoData
	{
		[JsonProperty("sub_tab")]
		public List<SongTypeInfo> SongTypes;//歌曲类型
	}
	
	public class SongTypeInfo
	{
		[JsonProperty("name")]
		public string Name;//歌曲类型名称
		
		[JsonProperty("sub_type")]
		public int SubType;//歌曲类型id码
	}
}
