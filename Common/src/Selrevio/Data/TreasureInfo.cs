/*
 * Maps treasureInfo as an integer id and an opened flag; missing keys give 0 and false.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class TreasureInfo {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("opened")]
        public bool opened { get; set; }
    }
}
