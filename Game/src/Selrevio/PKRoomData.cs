/*
 * Maps a JSON object of socket connection values, channel fields, team timers and limits onto
 * PKRoomData, matching each key by its JsonProperty name.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    /// <summary>
    /// pk房间数据
    /// </summary>
    public class PKRoomData
    {
        /// <summary>
        /// Absent keys leave string properties null and int properties 0, so a missing socketToken
        /// or socketPort cannot be told apart from an empty or zero value.
        /// </summary>
        [JsonProperty("socketToken")]
        public string socketToken { get; set; }

        [JsonProperty("socketDomain")]
        public string socketDomain { get; set; }

        /// <summary>
        /// Parsed as an int, so a JSON number outside the int range makes deserialization throw.
        /// </summary>
        [JsonProperty("socketPort")]
        public int socketPort { get; set; }

        [JsonProperty("channelKey")]
        public string channelKey { get; set; }

        [JsonProperty("channel")]
        public string channel { get; set; }

        [JsonProperty("time")]
        public int time { get; set; }

        [JsonProperty("team_stage")]
        public int team_stage { get; set; }

        [JsonProperty("team_countdown")]
        public int team_countdown { get; set; }

        [JsonProperty("team_cd_countdown")]
        public int team_cd_countdown { get; set; }

        /// <summary>
        /// Declared as an int here, while UserData stores cid as a string, so values copied between
        /// them need a conversion.
        /// </summary>
        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("all_wheat_icon")]
        public string all_wheat_icon { get; set; }

        [JsonProperty("saibaoMatchId")]
        public string saibaoMatchId { get; set; }

        [JsonProperty("limit_team")]
        public int limit_team { get; set; }
    }

}
