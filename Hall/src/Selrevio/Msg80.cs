/*
 * Describes a song with its url, song_code, singer_uid, name and singer strings and an int play
 * value. singer_uid is a string here, while uid fields in several other shapes are ints.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class Msg80
    {
        [JsonProperty("url")]

        public string url { get; set; }

        [JsonProperty("song_code")]

        public string song_code { get; set; }

        [JsonProperty("singer_uid")]

        public string singer_uid { get; set; }

        [JsonProperty("play")]

        public int play { get; set; }

        [JsonProperty("name")]

        public string name { get; set; }

        [JsonProperty("singer")]

        public string singer { get; set; }
    }

}
