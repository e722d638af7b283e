/*
 * Maps the season pass home reply. SeasonPassRootResponse wraps SeasonPassHomeDataResponse, which
 * gathers the season id, the user's SeasonPassUserInfo, a list of SeasonPassLvReward tiers that
 * each hold SeasonPassReward items, a list of SeasonPassLvConf purchase entries, and the
 * fastUpLevel and boxReward blocks declared in their own files. SeasonPassBoxReward.goods also
 * uses SeasonPassReward, so changing that class affects both places. Nested objects and lists
 * whose keys are missing stay null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SeasonPassRootResponse
{
    [JsonProperty("code")]
    public int code { get; set; }

    [JsonProperty("message")]
    public string message { get; set; }

    [JsonProperty("data")]
    public SeasonPassHomeDataResponse data { get; set; }
}

public class SeasonPassHomeDataResponse
{
    [JsonProperty("seasonId")]
    public int seasonId { get; set; }
    [JsonProperty("userGameInfo")]
    public SeasonPassUserInfo userGameInfo { get; set; }
    [JsonProperty("passportRewards")]
    public List<SeasonPassLvReward> passportRewards { get; set; }

    /// <summary>
    /// userPassportLevel sits at the home level, apart from userGameInfo.level; the two come from
    /// different keys and nothing here keeps them equal.
    /// </summary>
    [JsonProperty("userPassportLevel")]
    public int userPassportLevel { get; set; }

    /// <summary>
    /// countDown is a string, so it arrives as the server formats it and is not parsed into a time
    /// here.
    /// </summary>
    [JsonProperty("countDown")]
    public string countDown { get; set; }

    [JsonProperty("passportConfigVos")]
    public List<SeasonPassLvConf> passportConfigVos { get; set; }

    [JsonProperty("fastUpLevel")]
    public SeasonPassFastUpLevel fastUpLevel { get; set; }

    [JsonProperty("boxReward")]
    public SeasonPassBoxReward boxReward { get; set; }
}

public class SeasonPassLvConf
{
    [JsonProperty("passportLevel")]
    public int passportLevel { get; set; }

    [JsonProperty("goodsId")]
    public string goodsId { get; set; }

    [JsonProperty("desc")]
    public string desc { get; set; }

    /// <summary>
    /// price is a string here, unlike the int price in SeasonPassFastUpLevel, so any arithmetic on
    /// it needs parsing first; goodsId and discount are strings too.
    /// </summary>
    [JsonProperty("price")]
    public string price { get; set; }

    [JsonProperty("buyStatus")]
    public int buyStatus { get; set; }

    [JsonProperty("discountIcon")]
    public string discountIcon { get; set; }

    [JsonProperty("discount")]
    public string discount { get; set; }
}

public class SeasonPassLvReward
{
    [JsonProperty("rewards")]
    public  List<SeasonPassReward> rewards { get; set; }


    [JsonProperty("ratingIcon")]
    public string ratingIcon { get; set; }
    [JsonProperty("rating")]
    public int rating { get; set; }
    [JsonProperty("level")]
    public int level { get; set; }
    [JsonProperty("rankLevel")]
    public int rankLevel { get; set; }
    [JsonProperty("ratingName")]
    public string ratingName { get; set; }
}

/// <summary>
/// SeasonPassReward starts with the same eleven properties, with the same order and types, as
/// RewardCongratulationsReward, and then adds pass-specific fields. The two classes are unrelated,
/// so an instance of one cannot be used as the other.
/// </summary>
public class SeasonPassReward
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("costs")]
    public int costs { get; set; }

    [JsonProperty("costType")]
    public int costType { get; set; }

    [JsonProperty("propType")]
    public string propType { get; set; }

    [JsonProperty("title")]
    public string title { get; set; }

    [JsonProperty("intro")]
    public string intro { get; set; }

    [JsonProperty("num")]
    public int num { get; set; }

    [JsonProperty("icon")]
    public string icon { get; set; }
    [JsonProperty("minIcon")]
    public string minIcon { get; set; }

    [JsonProperty("appId")]
    public int appId { get; set; }

    /// <summary>
    /// rewardDesc and newExpireTime are typed object. Each holds what Newtonsoft builds from the
    /// JSON value: a JToken for an object or array, or a primitive otherwise. Readers must check
    /// the type before use.
    /// </summary>
    [JsonProperty("rewardDesc")]
    public object rewardDesc { get; set; }

    /// <summary>
    /// locked and canTake are ints, while showNew and newGoods below are real bools.
    /// </summary>
    [JsonProperty("locked")]
    public int locked { get; set; }

    [JsonProperty("canTake")]
    public int canTake { get; set; }

    [JsonProperty("passportLevel")]
    public int passportLevel { get; set; }

    [JsonProperty("goodDesc")]
    public string goodDesc { get; set; }

    [JsonProperty("goodEffect")]
    public string goodEffect { get; set; }

    [JsonProperty("goodTypeName")]
    public string goodTypeName { get; set; }

    [JsonProperty("newExpireTime")]
    public object newExpireTime { get; set; }
    [JsonProperty("showNew")]
    public bool showNew { get; set; }
    [JsonProperty("newGoods")]
    public bool newGoods { get; set; }

    [JsonProperty("rewardLevel")]
    public int rewardLevel { get; set; }
}

public class SeasonPassUserInfo
{
	[JsonProperty("userId")]
	public int userId { get; set; }

	[JsonProperty("score")]
	public int score { get; set; }

	[JsonProperty("level")]
	public int level { get; set; }

	[JsonProperty("ratingName")]
	public string ratingName { get; set; }

	[JsonProperty("ratingIcon")]
	public string ratingIcon { get; set; }

	[JsonProperty("ratingRankLevel")]
	public int ratingRankLevel { get; set; }

	[JsonProperty("ratingLevel")]
	public int ratingLevel { get; set; }

	[JsonProperty("count")]
	public int count { get; set; }

	[JsonProperty("mvpCount")]
	public int mvpCount { get; set; }

	[JsonProperty("likeCount")]
	public int likeCount { get; set; }

	[JsonProperty("winning")]
	public string winning { get; set; }

	[JsonProperty("curLevelMaxScore")]
	public int curLevelMaxScore { get; set; }

	[JsonProperty("userCurLevelScore")]
	public int userCurLevelScore { get; set; }
}
