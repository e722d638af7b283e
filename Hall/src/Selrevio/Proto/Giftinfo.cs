using Newtonsoft.Json;

namespace Selrevio.Proto
{
    /// <summary>The gift a send-gift reply confirms: which, how many to each receiver, the
    /// receivers' uids (comma-separated) and its animation.</summary>
    public class Giftinfo
    {
        [JsonProperty("id")] public int id { get; set; }
        [JsonProperty("num")] public int num { get; set; }
        [JsonProperty("uids")] public string uids { get; set; }
        [JsonProperty("svga")] public string svga { get; set; }
    }
}
