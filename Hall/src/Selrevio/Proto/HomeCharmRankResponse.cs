/*
 * Binds one ranking-style user record from JSON through Newtonsoft.Json, combining profile fields
 * (nickname, image URLs, sex, city, age) with several integer level and id fields. Each property
 * maps to the JSON key in its attribute, so renaming a C# property leaves binding intact. A key
 * missing from the payload leaves 0 for ints and null for strings and lists.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class HomeCharmRankResponse
    {
        [JsonProperty("teacherid")] public int teacherid { get; set; }

        /// <summary>
        /// The elements are typed as object, so nested JSON objects arrive as JObject and arrays as
        /// JArray, and callers must check the runtime type before reading them.
        /// </summary>
        [JsonProperty("GetGameList")] public List<object> GetGameList { get; set; }

        [JsonProperty("id")] public int id { get; set; }

        [JsonProperty("nickname")] public string nickname { get; set; }

        [JsonProperty("price")] public int price { get; set; }

        [JsonProperty("imgurl")] public string imgurl { get; set; }

        [JsonProperty("total")] public int total { get; set; }

        [JsonProperty("sex")] public int sex { get; set; }

        [JsonProperty("city")] public string city { get; set; }

        [JsonProperty("age")] public int age { get; set; }

        [JsonProperty("liangcode")] public int liangcode { get; set; }

        [JsonProperty("lianglevel")] public int lianglevel { get; set; }

        [JsonProperty("charmlevel")] public int charmlevel { get; set; }

        [JsonProperty("sid")] public int sid { get; set; }

        [JsonProperty("playvip")] public int playvip { get; set; }

        [JsonProperty("playicon")] public string playicon { get; set; }

        [JsonProperty("medal")] public string medal { get; set; }

        [JsonProperty("xiuPic")] public string xiuPic { get; set; }
    }
}
