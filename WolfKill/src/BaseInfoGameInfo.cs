/*
 * Holds the game state nested under BaseInfo.gameInfo. roomPlayers and roomTotalPlayers are
 * separate counts filled from their own keys, and nothing here checks one against the other. Every
 * member except gameTypeName is an int, so missing keys read as 0.
 */
using Newtonsoft.Json;

public class BaseInfoGameInfo
{
    [JsonProperty("gameType")]
    public int gameType { get; set; }

    [JsonProperty("gameTypeName")]
    public string gameTypeName { get; set; }

    [JsonProperty("roomStatus")]
    public int roomStatus { get; set; }

    [JsonProperty("roomTotalPlayers")]
    public int roomTotalPlayers { get; set; }

    [JsonProperty("roomPlayers")]
    public int roomPlayers { get; set; }

    [JsonProperty("roomRewardCosts")]
    public int roomRewardCosts { get; set; }

    [JsonProperty("roomRewardCostType")]
    public int roomRewardCostType { get; set; }

    [JsonProperty("coinsRoom")]
    public int coinsRoom { get; set; }

    [JsonProperty("needCoins")]
    public int needCoins { get; set; }
}
