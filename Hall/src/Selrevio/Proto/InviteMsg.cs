/*
 * Carries one invitation message as deserialized by Newtonsoft.Json: the invite_uid number plus
 * avatar, sex, nickname, title and msg text.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class InviteMsg
    {
        [JsonProperty("invite_uid")] public int invite_uid { get; set; }

        [JsonProperty("avatar")] public string avatar { get; set; }

        [JsonProperty("sex")] public int sex { get; set; }

        [JsonProperty("title")] public string title { get; set; }

        [JsonProperty("msg")] public string msg { get; set; }

        [JsonProperty("nickname")] public string nickname { get; set; }
    }
}
