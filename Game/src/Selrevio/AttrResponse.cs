/*
 * Defines JSON shapes read with Newtonsoft.Json: an AttrResponse holds a typeid, an skey string
 * and a nested AttrDataResponse with picture, size, title and color fields.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class AttrResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        [JsonProperty("skey")]
        public string skey { get; set; }
        [JsonProperty("data")]
        public AttrDataResponse data { get; set; }

    }

    public class AttrDataResponse
    {
        [JsonProperty("pic")]
        public string pic { get; set; }
        [JsonProperty("width")]
        public int width { get; set; }
        [JsonProperty("height")]
        public int height { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        [JsonProperty("color")]
        public string color { get; set; }
        [JsonProperty("size")]
        public int size { get; set; }
    }
}
