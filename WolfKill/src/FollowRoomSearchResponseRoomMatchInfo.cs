using Newtonsoft.Json;

/// <summary>
/// Match settings under FollowRoomSearchResponseDatum.roomMatchInfo. The hide, unable and shuffle
/// flags are ints, not bools, so compare them numerically; id is an object and accepts any JSON
/// value.
/// </summary>
public class FollowRoomSearchResponseRoomMatchInfo
{
    [JsonProperty("id")]
    public object id { get; set; }

    [JsonProperty("roomId")]
    public int roomId { get; set; }

    [JsonProperty("hideUserInfo")]
    public int hideUserInfo { get; set; }

    [JsonProperty("hideUserHead")]
    public int hideUserHead { get; set; }

    [JsonProperty("unableSendGift")]
    public int unableSendGift { get; set; }

    [JsonProperty("seatShuffle")]
    public int seatShuffle { get; set; }

    [JsonProperty("unableBroadcast")]
    public int unableBroadcast { get; set; }
}
