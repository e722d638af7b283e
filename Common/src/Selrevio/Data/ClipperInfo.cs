/*
 * Maps the JSON clipperInfo state: a pId, the integer counters elapse and waitGetOff, an isDead
 * flag and an untyped followUids value.
 */
using System;

using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [Serializable]
    public class ClipperInfo {
        [JsonProperty("pId")]
        public int pId { get; set; }

        [JsonProperty("elapse")]
        public int elapse { get; set; }

        [JsonProperty("waitGetOff")]
        public int waitGetOff { get; set; }

        [JsonProperty("isDead")]
        public bool isDead { get; set; }

        [JsonProperty("followUids")]
        public object followUids { get; set; }
    }
}
