/*
 * Maps a worn skin as an id, a name and an integer level, read from S_PlayerInfo.wearSkinInfo.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [Serializable]
    public class WearSkinInfo {
        [JsonProperty("id")]
        public int id { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }

        [JsonProperty("level")]
        public int level { get; set; }
    }
}
