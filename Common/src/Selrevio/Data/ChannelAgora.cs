/*
 * Holds the channelName and channelToken pair read from WolfGameData.channelAgora; both stay null
 * when the keys are absent.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ChannelAgora {
        [JsonProperty("channelName")]
        public string channelName { get; set; }

        [JsonProperty("channelToken")]
        public string channelToken { get; set; }
    }
}
