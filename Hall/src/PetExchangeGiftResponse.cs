/*
 * Target type for Newtonsoft.Json: each property maps to the same-named JSON key, carrying a
 * nested Userinfo, the giving user's id and name, the gift, its count, a task name and a type
 * code.
 */
using Newtonsoft.Json;

public class PetExchangeGiftResponse
{
    [JsonProperty("userInfo")]
    public Selrevio.Proto.Userinfo userInfo { set; get; }

    [JsonProperty("giftUserId")]
    public int giftUserId { set; get; }

    [JsonProperty("giftUserName")]
    public string giftUserName { set; get; }

    [JsonProperty("gift")]
    public string gift { set; get; }

    [JsonProperty("giftNum")]
    public int giftNum { set; get; }

    [JsonProperty("taskName")]
    public string taskName { set; get; }

    [JsonProperty("type")]
    public int type { set; get; }
}
