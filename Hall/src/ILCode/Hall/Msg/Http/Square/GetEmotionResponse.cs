/*
 * JSON shape of an emotion list reply: an error code and message plus a list of entries, each
 * pairing a mark with an image.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ILCode.Hall.Msg.Http.Square
{
    public class GetEmotionData
    {
        [JsonProperty("mark")]
        public string mark { get; set; }

        [JsonProperty("img")]
        public string img { get; set; }
    }

    public class GetEmotionResponse
    {
        [JsonProperty("error")]
        public int error { get; set; }

        [JsonProperty("error_msg")]
        public string error_msg { get; set; }

        [JsonProperty("data")]
        public List<GetEmotionData> data { get; set; }
    }
}
