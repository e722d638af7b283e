/*
 * Holds JSON shapes for song data. YinsudaSongData describes one song with its code, name and
 * singer strings, a duration, a lyric type and a token string. SongAndSingerInRoom wraps lists of
 * Singer and SongList entries together with count and page fields. Each SongList carries its own
 * list of SingerList entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio
{
    public class YinsudaSongData
    {
        [JsonProperty("song_code")]
        public string song_code { get; set; }
        [JsonProperty("name")]
        public string name { get; set; }
        [JsonProperty("singer")]
        public string singer { get; set; }
        /// <summary>
        /// times is a string while duration is an int, so any arithmetic on times needs a parse
        /// first.
        /// </summary>
        [JsonProperty("times")]
        public string times { get; set; }

        [JsonProperty("duration")]
        public int duration { get; set; }

        [JsonProperty("lyric_type")]
        public int lyric_type { get; set; }

        [JsonProperty("type")]
        public int type { get; set; }

        [JsonProperty("token")]
        public string token { get; set; }
    }
    
    public class SongAndSingerInRoom
    {
        [JsonProperty("singer")]
        public List<Singer> singer { get; set; }

        [JsonProperty("song_list")]
        public List<SongList> song_list { get; set; }

        [JsonProperty("song_num")]
        public int song_num { get; set; }
        
        /// <summary>
        /// now_page, max_page and size are taken exactly as sent, and nothing here keeps now_page
        /// within max_page.
        /// </summary>
        [JsonProperty("now_page")]
        public int now_page { get; set; }

        [JsonProperty("max_page")]
        public int max_page { get; set; }
        
        [JsonProperty("size")]
        public int size { get; set; }
    }
    
    public class Singer
    {
        [JsonProperty("uid")]

        public int uid { get; set; }

        [JsonProperty("name")]

        public string name { get; set; }

        [JsonProperty("sex")]

        public int sex { get; set; }

        [JsonProperty("playvip")]

        public int playvip { get; set; }

        [JsonProperty("avatar")]

        public string avatar { get; set; }
    }
    
    /// <summary>
    /// SingerList has the same keys and types as Singer but is a distinct class, so values cannot
    /// be assigned from one to the other without copying each field.
    /// </summary>
    public class SingerList
    {
        [JsonProperty("uid")]

        public int uid { get; set; }

        [JsonProperty("name")]

        public string name { get; set; }

        [JsonProperty("sex")]

        public int sex { get; set; }

        [JsonProperty("playvip")]

        public int playvip { get; set; }

        [JsonProperty("avatar")]

        public string avatar { get; set; }
    }
    
    
    public class SongList
    {

        [JsonProperty("song_id")]

        public int song_id { get; set; }

        [JsonProperty("name")]

        public string name { get; set; }

        /// <summary>
        /// If singer_list is absent in the JSON, this stays null.
        /// </summary>
        [JsonProperty("singer_list")]

        public List<SingerList> singer_list { get; set; }
    }}
