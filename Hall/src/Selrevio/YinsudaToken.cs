/*
 * Holds a token string, a yinsuda_uid string and an int expire value read from JSON; this class
 * does not fix the unit of expire.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class YinsudaToken
    {
        [JsonProperty("token")]
        public string token { get; set; }

        [JsonProperty("yinsuda_uid")]
        public string yinsuda_uid { get; set; }

        [JsonProperty("expire")]
        public int expire { get; set; }
    }
}
