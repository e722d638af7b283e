/*
 * Wraps a KTV audio settings reply in an error code, a message and a Data object. Data holds
 * on/off style switches as ints, a shared sound list and a personal one, and the selected id for
 * each list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Selrevio
{
	public class KTVSettingResponse
	{
		[JsonProperty("error")] public int Error { get; set; }
		
		[JsonProperty("error_msg")] public string ErrorMsg { get; set; }
		
		[JsonProperty("data")] public KTVSettingData Data { get; set; }
	}
	
	// 音频返回信息
	public class KTVSettingData
	{
		[JsonProperty("original_switch")]
		public int OriginalSwitch { get; set; }

		[JsonProperty("score_switch")]
		public int ScoreSwitch { get; set; }

		[JsonProperty("change_show")]
		public int ChangeShow { get; set; }

		[JsonProperty("change_auth")]
		public int ChangeAuth { get; set; }

		[JsonProperty("sound_list")]
		public List<KTVSoundData> SoundList { get; set; }

		[JsonProperty("person_sound_list")]
		public List<KTVSoundData> PersonSoundList { get; set; }

		/// <summary>
		/// The selected ids are strings while KTVSoundData.Id is a long, so matching a selection to
		/// a list entry needs a conversion.
		/// </summary>
		[JsonProperty("sound_id")]
		public string SoundId { get; set; }

		[JsonProperty("person_sound_id")]
		public string PersonSoundId { get; set; }
	}
	
	public class KTVSoundData
	{
		[JsonProperty("id")]
		public long Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("pic")]
		public string Pic { get; set; }
	}
}
