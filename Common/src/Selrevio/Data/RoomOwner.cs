/*
 * Wraps a single integer read from the JSON key owner; a missing key gives 0.
 */
using System;
using Newtonsoft.Json;

namespace Selrevio.Data
{
    [Serializable]
    public class RoomOwner
    {
        [JsonProperty("owner")]
        public int owner { get; set; }
    }
}
