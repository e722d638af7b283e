/*
 * Defines the top-level reply of a mid-page list: nav entries, MidPageGangUpListResponse items and
 * paging counters. Alongside it are MidPageQuickStartData, with the room fields needed to join,
 * and a tag shape whose id is kept as a string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio.Proto
{
    public class MidPageGangUpDataResponse
    {
        [JsonProperty("navs")]
        public List<MidPageGangUpNavResponse> navs { get; set; }
        [JsonProperty("list")]
        public List<MidPageGangUpListResponse> list { get; set; }
        [JsonProperty("page")]
        public int page { get; set; }
        [JsonProperty("totalPage")]
        public int totalPage { get; set; }
    }

    /// <summary>
    /// Every key here also exists in GangUpFindPeopleData, which adds channel_name, so one JSON
    /// object deserializes into either class.
    /// </summary>
    public class MidPageQuickStartData
    {
        [JsonProperty("fid")]
        public int fid { get; set; }

        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("channel")]
        public string channel { get; set; }

        [JsonProperty("typeid")]
        public int typeid { get; set; }

        [JsonProperty("fleet_num")]
        public int fleet_num { get; set; }

        [JsonProperty("token")]
        public string token { get; set; }

        [JsonProperty("uid")]
        public int uid { get; set; }

        [JsonProperty("data_type")]
        public int data_type { get; set; }
    }

    public class MidPageGangUpGameTagResponse
    {
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("color")]
        public string color { get; set; }
    }
}
