/*
 * Maps the JSON clipperCfg settings: an enable flag, start and end positions, and four integer
 * timing and motion values.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ClipperCfg {
        [JsonProperty("enableClipper")]
        public bool enableClipper { get; set; }

        /// <summary>
        /// StartPos and EndPos have identical members, so the same JSON shape fits both; only Pos
        /// gives dir a typed integer list.
        /// </summary>
        [JsonProperty("startPos")]
        public StartPos startPos { get; set; }

        [JsonProperty("endPos")]
        public EndPos endPos { get; set; }

        [JsonProperty("duration")]
        public int duration { get; set; }

        [JsonProperty("velocity")]
        public int velocity { get; set; }

        [JsonProperty("accelerate")]
        public int accelerate { get; set; }

        [JsonProperty("waitGetOffDuration")]
        public int waitGetOffDuration { get; set; }
    }
}
