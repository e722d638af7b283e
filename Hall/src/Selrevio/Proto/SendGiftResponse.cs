/*
 * Holds a gift-sending reply bound by Newtonsoft.Json: error code and message, an id, a nested
 * giftinfo and a tradenoArr object.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class SendGiftResponse
    {
        [JsonProperty("error")] public int error { get; set; }

        [JsonProperty("id")] public int id { get; set; }

        [JsonProperty("tradenoArr")] public TradenoArr tradenoArr { get; set; }

        [JsonProperty("error_msg")] public string error_msg { get; set; }

        [JsonProperty("giftinfo")] public Giftinfo giftinfo { get; set; }
    }

    public class TradenoArr
    {
        /// <summary>
        /// The JSON key is a numeric literal, and a C# name cannot begin with a digit, hence the
        /// leading underscore; by default any other keys in this object are ignored.
        /// </summary>
        [JsonProperty("3844140")] public string _3844140 { get; set; }
    }
}
