/*
 * Binds a paged list reply through Newtonsoft.Json: page and totalPage counters plus a list of
 * SingerInfo entries, each carrying uid, name, avatar, cid, typeid and channel_name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>
    /// 34. 秀场推荐列表 recommend.list
    /// </summary>
    public class SingerListPageData
    {
        [JsonProperty("page")] public int page { get; set; }

        [JsonProperty("totalPage")] public int totalPage { get; set; }

        /// <summary>
        /// Null when the key is absent, so callers should check it before iterating.
        /// </summary>
        [JsonProperty("list")] public List<SingerInfo> list { get; set; }
    }

    public class SingerInfo
    {
        [JsonProperty("uid")] public int uid { get; set; }

        [JsonProperty("name")] public string name { get; set; }

        [JsonProperty("avatar")] public string avatar { get; set; }

        /// <summary>
        /// cid is an int here but a string in PlayerInfoResponse, so matching the two needs a
        /// conversion.
        /// </summary>
        [JsonProperty("cid")] public int cid { get; set; }

        [JsonProperty("typeid")] public int typeid { get; set; }

        [JsonProperty("channel_name")] public string channel_name { get; set; }
    }
}
