using System.Collections.Generic;

// The rank rewards reply (WkDuanweiMod.GetDuanweiRewardShow), under its JSON names: the rewards of
// each rank for good and for this season.

public class WKDuanweiRewardResponse
{
    public int code { get; set; }
    public string message { get; set; }
    public WKDuanweiRewardDataResponse data { get; set; }
}

public class WKDuanweiRewardDataResponse
{
    public WKDuanweiRewardListResponse foreverLevelReward { get; set; }
    public WKDuanweiRewardListResponse seasonLevelReward { get; set; }
}

public class WKDuanweiRewardListResponse
{
    public List<WKDuanweiRewardItemResponse> rewardList { get; set; }
}

/// <summary>One rank's line: its name and level, its picture and text, and its rewards.</summary>
public class WKDuanweiRewardItemResponse
{
    public string rating { get; set; }
    public int rating_level { get; set; }
    public string showUrl { get; set; }
    public string showText { get; set; }
    public List<WolfKill.GoodsItemData> rewardItems { get; set; }
}
