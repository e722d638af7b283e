/*
 * Declares one list entry of the mid-page reply and the nav entry shape. MidPageGangUpListResponse
 * shares most keys with GangUpListItemData, but it types channel_name and token as string, adds
 * gift_money and gift_num, and uses nullable ints for list_type, navid and fleet_seats.
 * MidPageGangUpNavResponse is just an id and a title.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrevio.Proto
{
    public class MidPageGangUpListResponse
    {
        [JsonProperty("id")]
        public int id { get; set; }
        /// <summary>
        /// A JSON object or array under channel_name cannot be read into this string and fails
        /// deserialization, unlike the object-typed field of the same name in GangUpListItemData.
        /// </summary>
        [JsonProperty("channel_name")]
        public string channel_name { get; set; }
        [JsonProperty("typeid")]
        public int typeid { get; set; }
        [JsonProperty("live")]
        public int live { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        [JsonProperty("number")]
        public int number { get; set; }
        [JsonProperty("score")]
        public int score { get; set; }
        [JsonProperty("gift_money")]
        public int gift_money { get; set; }
        [JsonProperty("gift_num")]
        public int gift_num { get; set; }
        [JsonProperty("uid")]
        public int uid { get; set; }
        [JsonProperty("intro")]
        public string intro { get; set; }
        [JsonProperty("cover_img")]
        public string cover_img { get; set; }
        [JsonProperty("game_icon")]
        public string game_icon { get; set; }
        [JsonProperty("game_icon_list")]
        public List<string> game_icon_list { get; set; }
        [JsonProperty("game_tag")]
        public List<MidPageGangUpGameTagResponse> game_tag { get; set; }
        [JsonProperty("area_name")]
        public string area_name { get; set; }
        [JsonProperty("game_type")]
        public int game_type { get; set; }
        [JsonProperty("user_avatars")]
        public List<string> user_avatars { get; set; }
        [JsonProperty("type_name")]
        public string type_name { get; set; }
        [JsonProperty("type_color")]
        public int type_color { get; set; }
        [JsonProperty("type_icon")]
        public int type_icon { get; set; }
        [JsonProperty("ddGameid")]
        public int ddGameid { get; set; }
        [JsonProperty("fid")]
        public int fid { get; set; }
        [JsonProperty("data_type")]
        public int data_type { get; set; }
        [JsonProperty("gameid")]
        public int gameid { get; set; }
        /// <summary>
        /// With int?, list_type, navid and fleet_seats can be absent or null and then leave
        /// HasValue false. A null sent for a plain int such as fleet_num makes Newtonsoft throw
        /// instead.
        /// </summary>
        [JsonProperty("list_type")]
        public int? list_type { get; set; }
        [JsonProperty("navid")]
        public int? navid { get; set; }
        [JsonProperty("fleet_seats")]
        public int? fleet_seats { get; set; }
        [JsonProperty("token")]
        public string token { get; set; }

        [JsonProperty("fleet_num")]
        public int fleet_num { get; set; }
    }

    public class MidPageGangUpNavResponse
    {
        [JsonProperty("id")]
        public int id { get; set; }
        [JsonProperty("title")]
        public string title { get; set; }
    }
}
