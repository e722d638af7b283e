/*
 * Two JSON shapes that share the to, type and uid keys. Msg37SongProcess adds playback progress
 * (duration, time, isCompleted, lrcId), while Msg37BaseData adds version and message strings.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class Msg37SongProcess
    {
        /// <summary>
        /// duration and time are both ints in this message, unlike the string duration of SongInfo,
        /// so they can be compared directly.
        /// </summary>
        [JsonProperty("duration")]
        public int duration { get; set; }

        [JsonProperty("isCompleted")]
        public bool isCompleted { get; set; }

        [JsonProperty("lrcId")]
        public string lrcId { get; set; }

        [JsonProperty("time")]
        public int time { get; set; }

        [JsonProperty("to")]
        public string to { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        [JsonProperty("uid")]
        public int uid { get; set; }
    }
    
    public class Msg37BaseData
    {
        [JsonProperty("to")]
        public string to { get; set; }

        [JsonProperty("version")]
        public string version { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        [JsonProperty("uid")]
        public int uid { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }
    }
}
