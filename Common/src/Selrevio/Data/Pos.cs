/*
 * Maps a player's pos with dir and pos as lists of ints plus an integer ts; unlike StartPos, dir
 * is typed here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class Pos {
        [JsonProperty("dir")]
        public List<int> dir { get; set; }

        [JsonProperty("pos")]
        public List<int> pos { get; set; }

        [JsonProperty("ts")]
        public int ts { get; set; }
    }
}
