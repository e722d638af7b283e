/*
 * Plain data shapes that Newtonsoft.Json fills from server JSON, with each property bound to the
 * key named in its JsonProperty attribute. ConfessionData describes one confession between a
 * sender (the By fields) and a recipient (the To fields), with its text, time range and flags.
 * ConfessionCheckData and CheckNamingV1 are smaller payloads that each carry an ids string.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    /// <summary>
    /// 表白消息
    /// </summary>
    public class ConfessionData
    {
        [JsonProperty("cid")]
        public int Cid { get; set; }
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("toUid")]
        public int ToUid { get; set; }
        [JsonProperty("toName")]
        public string ToName { get; set; }
        [JsonProperty("toAvatar")]
        public string ToAvatar { get; set; }
        [JsonProperty("byUid")]
        public int ByUid { get; set; }
        [JsonProperty("byName")]
        public string ByName { get; set; }
        [JsonProperty("byAvatar")]
        public string ByAvatar { get; set; }
        /// <summary>
        /// StartTime, EndTime and Days are held as strings, so any date arithmetic must parse them
        /// first.
        /// </summary>
        [JsonProperty("startTime")]
        public string StartTime { get; set; }
        [JsonProperty("endTime")]
        public string EndTime { get; set; }
        [JsonProperty("content")]
        public string Content { get; set; }
        [JsonProperty("days")]
        public string Days { get; set; }
        [JsonProperty("confession_global")]
        public int ConfessionGlobal { get; set; } 
        [JsonProperty("top")]
        public int Top { get; set; } 
    }
    
    /// <summary>
    /// 表白消息检查的
    /// </summary>
    public class ConfessionCheckData
    {
        [JsonProperty("ids")]
        public string Ids { get; set; }
        [JsonProperty("confession_desc")]
        public string ConfessionDesc { get; set; }
    }
    
    /// <summary>
    /// The lower-case property names do not affect the wire format, because the attributes fix the
    /// keys.
    /// </summary>
    public class CheckNamingV1
    {
        [JsonProperty("ids")]
        public string ids { get; set; }
        [JsonProperty("day")]
        public int day { get; set; }
    }
}
