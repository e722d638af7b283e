/*
 * Maps the main shop index reply. ShopIndexV2Response holds one DataList and one Pack, each a
 * title plus a list of Datuma items, and an untyped bannerPopupList. Datuma is the per-item
 * record: labels, state, pricing, asset links, purchase limits, a typed list of Reward entries and
 * two price option lists, MoneyList and MoneyIndexShowList. Most properties are pinned to their
 * keys by JsonProperty; Reward has none, so its C# names serve as its keys.
 */
using System.Collections.Generic;

/// <summary>
/// DataList and Pack have the same shape but are bound to different keys of the root, dataList and
/// pack.
/// </summary>
public class DataList
{
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    /// <summary>
    /// Under Newtonsoft defaults, a reply without data leaves this null rather than empty, so
    /// callers iterating it must check first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("data")]
    public List<Datuma> data { get; set; }

}

public class Datuma
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }

    [Newtonsoft.Json.JsonProperty("type")]
    public string type { get; set; }

    [Newtonsoft.Json.JsonProperty("mainType")]
    public string mainType { get; set; }

    [Newtonsoft.Json.JsonProperty("subType")]
    public int subType { get; set; }

    [Newtonsoft.Json.JsonProperty("typeTitle")]
    public string typeTitle { get; set; }
    [Newtonsoft.Json.JsonProperty("intro")]
    public string intro { get; set; }
    [Newtonsoft.Json.JsonProperty("userPorpId")]
    public int userPorpId { get; set; }
    [Newtonsoft.Json.JsonProperty("is_preview")]
    public int is_preview { get; set; }
    [Newtonsoft.Json.JsonProperty("is_give")]
    public int is_give { get; set; }
    [Newtonsoft.Json.JsonProperty("is_give_msg")]
    public int is_give_msg { get; set; }
    [Newtonsoft.Json.JsonProperty("is_wear")]
    public int is_wear { get; set; }
    [Newtonsoft.Json.JsonProperty("state")]
    public int state { get; set; }
    [Newtonsoft.Json.JsonProperty("stateTitle")]
    public string stateTitle { get; set; }
    [Newtonsoft.Json.JsonProperty("etime")]
    public int etime { get; set; }
    [Newtonsoft.Json.JsonProperty("timelength")]
    public int timelength { get; set; }
    [Newtonsoft.Json.JsonProperty("prop_num")]
    public int prop_num { get; set; }
    [Newtonsoft.Json.JsonProperty("numOrTime")]
    public int numOrTime { get; set; }
    [Newtonsoft.Json.JsonProperty("isPermanent")]
    public int isPermanent { get; set; }
    [Newtonsoft.Json.JsonProperty("buttonType")]
    public int buttonType { get; set; }
    [Newtonsoft.Json.JsonProperty("buttonOperateType")]
    public int buttonOperateType { get; set; }
    [Newtonsoft.Json.JsonProperty("button")]
    public string button { get; set; }
    [Newtonsoft.Json.JsonProperty("buttonColor")]
    public string buttonColor { get; set; }
    [Newtonsoft.Json.JsonProperty("payType")]
    public int payType { get; set; }
    [Newtonsoft.Json.JsonProperty("payTypeTitle")]
    public string payTypeTitle { get; set; }
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }
    /// <summary>
    /// level is a string here, while ShopIndexByTypeV2 reads the same key as an int, so the two
    /// records cannot be copied field for field.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("level")]
    public string level { get; set; }
    [Newtonsoft.Json.JsonProperty("levelIcon")]
    public string levelIcon { get; set; }
    [Newtonsoft.Json.JsonProperty("vip")]
    public int vip { get; set; }
    [Newtonsoft.Json.JsonProperty("vipTitle")]
    public string vipTitle { get; set; }
    [Newtonsoft.Json.JsonProperty("specialList")]
    public List<object> specialList { get; set; }
    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }
    [Newtonsoft.Json.JsonProperty("icon_static")]
    public string icon_static { get; set; }
    [Newtonsoft.Json.JsonProperty("svga_pc")]
    public string svga_pc { get; set; }
    [Newtonsoft.Json.JsonProperty("svga_app")]
    public string svga_app { get; set; }
    [Newtonsoft.Json.JsonProperty("attr")]
    public List<object> attr { get; set; }
    [Newtonsoft.Json.JsonProperty("vap_pc_url")]
    public string vap_pc_url { get; set; }
    [Newtonsoft.Json.JsonProperty("vap_pc_config")]
    public string vap_pc_config { get; set; }
    [Newtonsoft.Json.JsonProperty("vap_app_url")]
    public string vap_app_url { get; set; }
    [Newtonsoft.Json.JsonProperty("vap_app_md5")]
    public string vap_app_md5 { get; set; }
    [Newtonsoft.Json.JsonProperty("version")]
    public string version { get; set; }
    [Newtonsoft.Json.JsonProperty("animationName")]
    public string animationName { get; set; }
    [Newtonsoft.Json.JsonProperty("spineName")]
    public string spineName { get; set; }
    [Newtonsoft.Json.JsonProperty("spine")]
    public string spine { get; set; }
    [Newtonsoft.Json.JsonProperty("spineUrl")]
    public string spineUrl { get; set; }
    [Newtonsoft.Json.JsonProperty("spine1")]
    public string spine1 { get; set; }
    /// <summary>
    /// moneyTypeid and the money_empty fields are carried as received; nothing here links
    /// moneyTypeid to any MoneyList typeid.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("moneyTypeid")]
    public int moneyTypeid { get; set; }

    [Newtonsoft.Json.JsonProperty("money_empty_title")]
    public string money_empty_title { get; set; }

    [Newtonsoft.Json.JsonProperty("money_empty_url")]
    public string money_empty_url { get; set; }

    [Newtonsoft.Json.JsonProperty("money_empty_type")]
    public int money_empty_type { get; set; }

    [Newtonsoft.Json.JsonProperty("allowBuyNum")]
    public int allowBuyNum { get; set; }

    [Newtonsoft.Json.JsonProperty("todayBuyNum")]
    public int todayBuyNum { get; set; }

    [Newtonsoft.Json.JsonProperty("limitUnit")]
    public int limitUnit { get; set; }
    /// <summary>
    /// Unlike specialList and attr, rewardList is typed, so each entry is read into a Reward by
    /// matching key names.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("rewardList")]
    public List<Reward> rewardList { get; set; }
    [Newtonsoft.Json.JsonProperty("moneyList")]
    public List<MoneyList> moneyList { get; set; }

    [Newtonsoft.Json.JsonProperty("moneyIndexShowList")]
    public List<MoneyIndexShowList> moneyIndexShowList { get; set; }

    [Newtonsoft.Json.JsonProperty("ctime")]
    public int ctime { get; set; }
}

/// <summary>
/// Reward has no JsonProperty attributes, so with Newtonsoft each property binds to the key of the
/// same name, matched case-insensitively, and renaming one drops that value. Its id and num are
/// strings, so numeric values in the reply are read as text.
/// </summary>
public class Reward
{
    public string type { get; set; }

    public string id { get; set; }
    public string bg_color { get; set; }
    public string icon { get; set; }
    public string svga_app { get; set; }

    public string name { get; set; }

    public string num { get; set; }
    public string unit { get; set; }
}

/// <summary>
/// MoneyIndexShowList is the shorter price option record: it has the fields shared with MoneyList
/// but none of the real_pay fields.
/// </summary>
public class MoneyIndexShowList
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }

    [Newtonsoft.Json.JsonProperty("typeid")]
    public int typeid { get; set; }

    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }

    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("money")]
    public int money { get; set; }

    /// <summary>
    /// money and original_money are both carried as received; nothing here relates one to the
    /// other.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("original_money")]
    public int original_money { get; set; }

    [Newtonsoft.Json.JsonProperty("num")]
    public int num { get; set; }
    [Newtonsoft.Json.JsonProperty("unit")]
    public string unit { get; set; }
    [Newtonsoft.Json.JsonProperty("isPermanent")]
    public int isPermanent { get; set; }
    /// <summary>
    /// The blank line below does not detach this attribute; it still binds the time_type property.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("time_type")]

    public string time_type { get; set; }
}

/// <summary>
/// MoneyList adds three real_pay fields to the MoneyIndexShowList fields, and real_pay_money is a
/// string although money is an int.
/// </summary>
public class MoneyList
{
    [Newtonsoft.Json.JsonProperty("id")]
    public int id { get; set; }

    [Newtonsoft.Json.JsonProperty("typeid")]
    public int typeid { get; set; }

    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }

    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("money")]
    public int money { get; set; }

    [Newtonsoft.Json.JsonProperty("original_money")]
    public int original_money { get; set; }

    [Newtonsoft.Json.JsonProperty("num")]
    public int num { get; set; }
    [Newtonsoft.Json.JsonProperty("unit")]
    public string unit { get; set; }
    [Newtonsoft.Json.JsonProperty("isPermanent")]
    public int isPermanent { get; set; }
    [Newtonsoft.Json.JsonProperty("real_pay_type")]
    public int real_pay_type { get; set; }
    [Newtonsoft.Json.JsonProperty("real_pay_title")]
    public string real_pay_title { get; set; }
    [Newtonsoft.Json.JsonProperty("real_pay_money")]
    public string real_pay_money { get; set; }
    /// <summary>
    /// As above, the attribute still applies across the blank line.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("time_type")]

    public string time_type { get; set; }
}

public class Pack
{
    [Newtonsoft.Json.JsonProperty("title")]
    public string title { get; set; }

    [Newtonsoft.Json.JsonProperty("data")]
    public List<Datuma> data { get; set; }
}

/// <summary>
/// RewardList has the same keys and types as Reward but pins each one with JsonProperty, so its C#
/// names can change without changing the binding; Datuma.rewardList uses Reward, not this type.
/// </summary>
public class RewardList
{
    [Newtonsoft.Json.JsonProperty("type")]
    public string type { get; set; }

    [Newtonsoft.Json.JsonProperty("id")]
    public string id { get; set; }
    [Newtonsoft.Json.JsonProperty("bg_color")]
    public string bg_color { get; set; }
    [Newtonsoft.Json.JsonProperty("icon")]
    public string icon { get; set; }
    [Newtonsoft.Json.JsonProperty("svga_app")]
    public string svga_app { get; set; }

    [Newtonsoft.Json.JsonProperty("name")]
    public string name { get; set; }
    [Newtonsoft.Json.JsonProperty("num")]
    public string num { get; set; }
    [Newtonsoft.Json.JsonProperty("unit")]
    public string unit { get; set; }
}

/// <summary>
/// dataList and pack are single objects, not arrays; under Newtonsoft, a reply that sends an array
/// for either fails deserialization.
/// </summary>
public class ShopIndexV2Response
{
    [Newtonsoft.Json.JsonProperty("dataList")]
    public DataList dataList { get; set; }

    [Newtonsoft.Json.JsonProperty("pack")]
    public Pack pack { get; set; }

    /// <summary>
    /// bannerPopupList entries arrive from Newtonsoft as JToken objects and are read by key.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("bannerPopupList")]
    public List<object> bannerPopupList { get; set; }

}
