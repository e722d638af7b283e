/*
 * Wallet balances wrapped in a code/message envelope. Each currency appears twice, as a plain
 * string and as a separately supplied ...Str string.
 */
using Newtonsoft.Json;

public class WalletInfo
{
    [JsonProperty("ticket")]
    public string ticket { get; set; }
    /// <summary>
    /// Every balance is a string, so sums or comparisons need parsing first, for example with
    /// decimal.Parse.
    /// </summary>
    [JsonProperty("diamonds")]
    public string diamonds { get; set; }
    [JsonProperty("coins")]
    public string coins { get; set; }
    [JsonProperty("amethysts")]
    public string amethysts { get; set; }
    [JsonProperty("ticketStr")]
    public string ticketStr { get; set; }
    [JsonProperty("diamondStr")]
    public string diamondStr { get; set; }
    [JsonProperty("coinStr")]
    public string coinStr { get; set; }
    [JsonProperty("amethystStr")]
    public string amethystStr { get; set; }
}

public class WalletInfoResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public WalletInfo data { get; set; }
}
