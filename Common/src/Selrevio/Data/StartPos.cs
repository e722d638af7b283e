/*
 * Maps startPos as an untyped dir, a pos list of ints and an integer ts; EndPos has the same
 * members but is a separate type.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
namespace Selrevio.Data
{
    [System.Serializable]
    public class StartPos {
        [JsonProperty("dir")]
        public object dir { get; set; }

        [JsonProperty("pos")]
        public List<int> pos { get; set; }

        [JsonProperty("ts")]
        public int ts { get; set; }
    }
}
