/*
 * Three data classes that Newtonsoft.Json maps to and from a login payload: S_LoginData holds
 * channel, room and action strings plus one nested S_UserInfo and one nested S_RoomInfo. Each
 * property has a JsonProperty attribute giving its exact JSON key, so renaming a C# property
 * leaves the wire format unchanged, while editing an attribute string breaks the match. Nothing
 * here validates input: keys missing from the JSON leave 0 for ints and null for strings and
 * nested objects.
 */
using Newtonsoft.Json;

namespace Selrevio.Data
{
    public class S_LoginData
    {
        // 频道名称
        [JsonProperty("channelName")]
        public string channelName { get; set; }

        // 密钥
        [JsonProperty("channelKey")]
        public string channelKey { get; set; }

        /// <summary>
        /// Stays null when the payload has no "userInfo" key, so callers must check it before
        /// reading UID or other fields.
        /// </summary>
        [JsonProperty("userInfo")]
        public S_UserInfo userInfo { get; set; }

        [JsonProperty("roomInfo")]
        public S_RoomInfo roomInfo { get; set; }

        [JsonProperty("roomTypeId")]
        public int roomTypeId { get; set; }

        [JsonProperty("roomChannelName")]
        public string roomChannelName { get; set; }

        /// <summary>
        /// Kept as an unparsed string; nothing in this class interprets its contents.
        /// </summary>
        [JsonProperty("config")]
        public string config { get; set; }

        [JsonProperty("action")]
        public string action { get; set; }
    }

    public class S_UserInfo
    {
        /// <summary>
        /// The key is upper-case "UID", unlike the lower-case or snake_case keys around it, and
        /// must match the payload exactly.
        /// </summary>
        [JsonProperty("UID")]
        public int UID { get; set; }

        [JsonProperty("username")]
        public string username { get; set; }

        [JsonProperty("avatar")]
        public string avatar { get; set; }

        [JsonProperty("sex")]
        public int sex { get; set; }

        [JsonProperty("manage")]
        public int manage { get; set; }

        /// <summary>
        /// "captain" and "is_captain" are separate keys that map to separate properties, as are
        /// "manage" and "is_manage".
        /// </summary>
        [JsonProperty("captain")]
        public int captain { get; set; }

        [JsonProperty("is_captain")]
        public int is_captain { get; set; }

        [JsonProperty("playvip")]
        public int playvip { get; set; }

        [JsonProperty("is_manage")]
        public int is_manage { get; set; }

        [JsonProperty("is_tempcap")]
        public int is_tempcap { get; set; }
    }

    public class S_RoomInfo
    {
        [JsonProperty("cid")]
        public int cid { get; set; }

        [JsonProperty("game_mode")]
        public int game_mode { get; set; }

        [JsonProperty("total")]
        public int total { get; set; }

        [JsonProperty("gold")]
        public int gold { get; set; }

        [JsonProperty("gold_val")]
        public int gold_val { get; set; }

        [JsonProperty("state")]
        public int state { get; set; }

        [JsonProperty("roomId")]
        public int roomId { get; set; }

        [JsonProperty("roomName")]
        public string roomName { get; set; }

        [JsonProperty("typeid")]
        public int typeid { get; set; }

        [JsonProperty("reward_type")]
        public int reward_type { get; set; }

        [JsonProperty("reward_money")]
        public int reward_money { get; set; }

        /// <summary>
        /// "bgImg" (string) and "bg_img" (int) are two different keys with different types; don't
        /// merge them.
        /// </summary>
        [JsonProperty("bgImg")]
        public string bgImg { get; set; }

        [JsonProperty("add_uid")]
        public int add_uid { get; set; }

        [JsonProperty("reward_time")]
        public int reward_time { get; set; }

        [JsonProperty("bg_img")]
        public int bg_img { get; set; }

        [JsonProperty("is_active")]
        public int is_active { get; set; }

        /// <summary>
        /// This is a string while every other uid-like field here is an int, so a numeric JSON
        /// value would be converted to its text form.
        /// </summary>
        [JsonProperty("manage_uid")]
        public string manage_uid { get; set; }

        [JsonProperty("game_type")]
        public int game_type { get; set; }
    }

}
