/*
 * Describes one shop item from a by-type listing, with the same keys as Datuma in
 * ShopIndexV2Response.cs: identity and type labels, ownership, wear and button state, pricing,
 * display asset links, purchase limits and price options. Every property has an explicit
 * JsonProperty key, so the C# names can change, but the attribute strings must match the reply.
 * The shape differs from Datuma in two places: level is an int here, and rewardList is untyped.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class ShopIndexByTypeV2
{
    [JsonProperty("id")]
    public int id { get; set; }

    [JsonProperty("type")]
    public string type { get; set; }

    [JsonProperty("mainType")]
    public string mainType { get; set; }

    [JsonProperty("subType")]
    public int subType { get; set; }
    [JsonProperty("typeTitle")]
    public string typeTitle { get; set; }
    [JsonProperty("intro")]
    public string intro { get; set; }
    [JsonProperty("userPorpId")]
    public int userPorpId { get; set; }
    [JsonProperty("is_preview")]
    public int is_preview { get; set; }
    [JsonProperty("is_give")]
    public int is_give { get; set; }
    [JsonProperty("is_give_msg")]
    public int is_give_msg { get; set; }
    [JsonProperty("is_wear")]
    public int is_wear { get; set; }
    [JsonProperty("state")]
    public int state { get; set; }
    [JsonProperty("stateTitle")]
    public string stateTitle { get; set; }
    /// <summary>
    /// etime, timelength and ctime are plain integers; no conversion to a time value happens here.
    /// </summary>
    [JsonProperty("etime")]
    public int etime { get; set; }
    [JsonProperty("timelength")]
    public int timelength { get; set; }
    [JsonProperty("prop_num")]
    public int prop_num { get; set; }
    [JsonProperty("numOrTime")]
    public int numOrTime { get; set; }
    [JsonProperty("isPermanent")]
    public int isPermanent { get; set; }
    [JsonProperty("buttonType")]
    public int buttonType { get; set; }
    [JsonProperty("buttonOperateType")]
    public int buttonOperateType { get; set; }
    [JsonProperty("button")]
    public string button { get; set; }
    [JsonProperty("buttonColor")]
    public string buttonColor { get; set; }
    [JsonProperty("payType")]
    public int payType { get; set; }
    [JsonProperty("payTypeTitle")]
    public string payTypeTitle { get; set; }
    [JsonProperty("title")]
    public string title { get; set; }
    /// <summary>
    /// level is an int here but a string in Datuma; with Newtonsoft a quoted number still converts,
    /// but a non-numeric value makes deserialization fail.
    /// </summary>
    [JsonProperty("level")]
    public int level { get; set; }
    [JsonProperty("levelIcon")]
    public string levelIcon { get; set; }
    [JsonProperty("vip")]
    public int vip { get; set; }
    [JsonProperty("vipTitle")]
    public string vipTitle { get; set; }
    /// <summary>
    /// Elements of these List&lt;object&gt; properties arrive from Newtonsoft as JToken objects, so
    /// readers pick fields out by key.
    /// </summary>
    [JsonProperty("specialList")]
    public List<object> specialList { get; set; }
    [JsonProperty("icon")]
    public string icon { get; set; }
    [JsonProperty("icon_static")]
    public string icon_static { get; set; }
    [JsonProperty("svga_pc")]
    public string svga_pc { get; set; }
    [JsonProperty("svga_app")]
    public string svga_app { get; set; }
    [JsonProperty("attr")]
    public List<object> attr { get; set; }
    [JsonProperty("vap_pc_url")]
    public string vap_pc_url { get; set; }
    [JsonProperty("vap_pc_config")]
    public string vap_pc_config { get; set; }
    [JsonProperty("vap_app_url")]
    public string vap_app_url { get; set; }
    [JsonProperty("vap_app_md5")]
    public string vap_app_md5 { get; set; }
    [JsonProperty("version")]
    public string version { get; set; }
    [JsonProperty("animationName")]
    public string animationName { get; set; }
    [JsonProperty("spineName")]
    public string spineName { get; set; }
    [JsonProperty("spine")]
    public string spine { get; set; }
    [JsonProperty("spineUrl")]
    public string spineUrl { get; set; }
    [JsonProperty("spine1")]
    public string spine1 { get; set; }
    [JsonProperty("moneyTypeid")]
    public int moneyTypeid { get; set; }

    [JsonProperty("money_empty_title")]
    public string money_empty_title { get; set; }

    [JsonProperty("money_empty_url")]
    public string money_empty_url { get; set; }

    [JsonProperty("money_empty_type")]
    public int money_empty_type { get; set; }

    /// <summary>
    /// allowBuyNum, todayBuyNum and limitUnit are carried as plain integers; nothing here compares
    /// the day's count against the allowance.
    /// </summary>
    [JsonProperty("allowBuyNum")]
    public int allowBuyNum { get; set; }

    [JsonProperty("todayBuyNum")]
    public int todayBuyNum { get; set; }

    [JsonProperty("limitUnit")]
    public int limitUnit { get; set; }

    /// <summary>
    /// rewardList is untyped here, while Datuma reads the same key into Reward objects, so code
    /// moving data between the two types must convert the JToken entries itself.
    /// </summary>
    [JsonProperty("rewardList")]
    public List<object> rewardList { get; set; }

    /// <summary>
    /// MoneyList entries add real_pay_type, real_pay_title and real_pay_money to the fields they
    /// share with MoneyIndexShowList.
    /// </summary>
    [JsonProperty("moneyList")]
    public List<MoneyList> moneyList { get; set; }

    [JsonProperty("moneyIndexShowList")]
    public List<MoneyIndexShowList> moneyIndexShowList { get; set; }

    [JsonProperty("ctime")]
    public int ctime { get; set; }
}
