/*
 * Maps the JSON endPos shape: an untyped dir, a pos list of ints and an integer ts, matching
 * StartPos member for member.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class EndPos {
        [JsonProperty("dir")]
        public object dir { get; set; }

        [JsonProperty("pos")]
        public List<int> pos { get; set; }

        [JsonProperty("ts")]
        public int ts { get; set; }
    }
}
