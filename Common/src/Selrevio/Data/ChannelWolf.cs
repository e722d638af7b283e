/*
 * Holds the channelName and channelToken read from WolfGameData.channelWolf; either stays null
 * when its key is missing.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ChannelWolf {
        [JsonProperty("channelName")]
        public string channelName { get; set; }

        [JsonProperty("channelToken")]
        public string channelToken { get; set; }
    }
}
