/*
 * Maps expActivity as an untyped content value, kept as Json.NET returns it, and a status flag.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Selrevio.Data
{
    [System.Serializable]
    public class ExpActivity {
        [JsonProperty("content")]
        public object content { get; set; }

        [JsonProperty("status")]
        public bool status { get; set; }
    }
}
