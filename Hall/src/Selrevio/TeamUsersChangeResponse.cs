/*
 * Maps a team change message with int typeid, cid, fid and fleetnum values and a data list of
 * TeamUserData, the same element type that TeamUsersResponse uses.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace Selrevio
{
    public class TeamUsersChangeResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }

        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("fid")]
        public int fid { get; set; }

        [JsonProperty("fleetnum")]
        public int fleetnum { get; set; }

        [JsonProperty("data")]
        public List<TeamUserData> data { get; set; }
    }
}
