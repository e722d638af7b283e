/*
 * TeamUsersResponse maps a team record from JSON: an int fid, title and grading strings, int
 * counters and flags, tag text and colour, and a data list of TeamUserData entries. FleetUids
 * binds a single JSON key whose name is a digit.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Selrevio
{
    public class TeamUsersResponse
    {
        [JsonProperty("fid")]
        public int fid { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("grading")]
        public string grading { get; set; }

        [JsonProperty("self")]
        public int self { get; set; }

        [JsonProperty("giftid")]
        public int giftid { get; set; }

        [JsonProperty("giftnum")]
        public int giftnum { get; set; }

        [JsonProperty("desc")]
        public string desc { get; set; }

        [JsonProperty("sports")]
        public int sports { get; set; }

        [JsonProperty("fleetnum")]
        public int fleetnum { get; set; }

        [JsonProperty("live")]
        public int live { get; set; }

        [JsonProperty("game_type")]
        public int game_type { get; set; }

        [JsonProperty("invite")]
        public int invite { get; set; }

        [JsonProperty("tag")]
        public string tag { get; set; }

        [JsonProperty("tag_color")]
        public string tag_color { get; set; }

        [JsonProperty("mode")]
        public int mode { get; set; }

        /// <summary>
        /// If data is absent or null in the JSON, this is left null rather than empty, so check for
        /// null before iterating.
        /// </summary>
        [JsonProperty("data")]
        public List<TeamUserData> data { get; set; }
    }

    public class FleetUids
    {
        /// <summary>
        /// C# identifiers cannot start with a digit, so the key "1" is bound to the property _1
        /// through JsonProperty; without the attribute, Json.NET would look for a key named _1
        /// instead.
        /// </summary>
        [JsonProperty("1")]
        public int _1 { get; set; }
    }
}
