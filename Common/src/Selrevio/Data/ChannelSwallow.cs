/*
 * Holds the channelName and channelToken read from WolfGameData.channelSwallow; both are null when
 * absent from the payload.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ChannelSwallow {
        [JsonProperty("channelName")]
        public string channelName { get; set; }

        [JsonProperty("channelToken")]
        public string channelToken { get; set; }
    }
}
