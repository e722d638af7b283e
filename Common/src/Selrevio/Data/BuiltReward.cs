/*
 * Maps the JSON builtReward object from WolfGameData as a pId, a userName and an integer
 * rewardCoin, each bound by its exact JSON key.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class BuiltReward {
        [JsonProperty("pId")]
        public int pId { get; set; }

        [JsonProperty("userName")]
        public string userName { get; set; }

        [JsonProperty("rewardCoin")]
        public int rewardCoin { get; set; }
    }
}
