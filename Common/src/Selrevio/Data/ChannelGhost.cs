/*
 * Holds the channelName and channelToken pair read from WolfGameData.channelGhost; each stays null
 * if its key is missing.
 */
using Newtonsoft.Json;
using UnityEngine;


namespace Selrevio.Data
{
    [System.Serializable]
    public class ChannelGhost {
        [JsonProperty("channelName")]
        public string channelName { get; set; }

        [JsonProperty("channelToken")]
        public string channelToken { get; set; }
    }
}
