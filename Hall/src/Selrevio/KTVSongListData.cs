/*
 * Wraps the "list" array of YinsudaSongData song entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Selrevio
{
	public class KTVSongListData
	{
		[JsonProperty("list")]
		public List<YinsudaSongData> SongDatas;
	}
}
