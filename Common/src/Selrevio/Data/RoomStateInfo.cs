/*
 * Maps roomStateInfo as start and end timestamps, integer roomState and subState codes, and an
 * untyped phaseData value.
 */
using Newtonsoft.Json;
using UnityEngine;


namespace Selrevio.Data
{
    [System.Serializable]
    public class RoomStateInfo {
        /// <summary>
        /// Declared long rather than int, so values above 2,147,483,647 still fit.
        /// </summary>
        [JsonProperty("startTimestamp")]
        public long startTimestamp { get; set; }

        [JsonProperty("endTimestamp")]
        public long endTimestamp { get; set; }

        [JsonProperty("roomState")]
        public int roomState { get; set; }

        [JsonProperty("subState")]
        public int subState { get; set; }

        [JsonProperty("phaseData")]
        public object phaseData { get; set; }
    }
}
