/*
 * Wraps one msg string from JSON; it is null when the key is absent.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class SignTipData
    {
        [JsonProperty("msg")]
        public string msg { get; set; }
    }
}
