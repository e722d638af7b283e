/*
 * Code request body with no JsonProperty attributes, so its JSON keys are the property names
 * exactly as written.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class CodeRequest
    {
        public string token { get; set; }
        public string mobile { get; set; }
        public int type { get; set; }
        public string platform { get; set; }
    }
}
