/*
 * Carries int cid, uid, giftid and levelType values and a teacherids string. Since teacherids is
 * one string rather than a list, any grouping of ids inside it is left to the code that fills or
 * reads it.
 */
using Newtonsoft.Json;

namespace Selrevio
{
    public class MsgGiveDress
    {
        [JsonProperty("cid")]

        public int cid { get; set; }

        [JsonProperty("uid")]

        public int uid { get; set; }

        [JsonProperty("teacherids")]

        public string teacherids { get; set; }

        [JsonProperty("giftid")]

        public int giftid { get; set; }

        [JsonProperty("levelType")]

        public int levelType { get; set; }
    }
}
