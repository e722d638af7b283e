/*
 * Binds the numeric JSON keys 1004 and 1003, which cannot be C# identifiers, to
 * underscore-prefixed int properties.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class EtaskTimeList {
        [JsonProperty("1004")]
        public int _1004 { get; set; }

        [JsonProperty("1003")]
        public int _1003 { get; set; }
    }
}
