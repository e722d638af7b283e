/*
 * Describes one shop item as returned by a buy request: identity and type labels, ownership, wear
 * and button state, pricing, display asset links for several animation formats, purchase limits,
 * and its price options in moneyList and moneyIndexShowList. It holds no logic, and each property
 * is a plain auto-property for a deserializer to fill. No property carries a JsonProperty
 * attribute, so a name-matching serializer such as Newtonsoft takes each C# name as the JSON key,
 * and renaming a property stops it from being filled.
 */
using System.Collections.Generic;
using Hall;

public class ShopBuyV2Response
{
    public int id { get; set; }

    public string type { get; set; }

    public string mainType { get; set; }

    public int subType { get; set; }

    public string typeTitle { get; set; }

    public string intro { get; set; }

    public int userPorpId { get; set; }

    public int is_preview { get; set; }

    public int is_give { get; set; }

    public int is_give_msg { get; set; }

    public int is_wear { get; set; }

    public int state { get; set; }

    public string stateTitle { get; set; }

    public int etime { get; set; }

    public int timelength { get; set; }

    public int prop_num { get; set; }

    public int numOrTime { get; set; }

    public int isPermanent { get; set; }

    public int buttonType { get; set; }

    public int buttonOperateType { get; set; }

    public string button { get; set; }

    public string buttonColor { get; set; }

    public int payType { get; set; }

    public string payTypeTitle { get; set; }

    public string title { get; set; }

    public int level { get; set; }

    public string levelIcon { get; set; }

    public int vip { get; set; }

    public string vipTitle { get; set; }

    /// <summary>
    /// If Newtonsoft fills specialList, attr or rewardList, each element arrives as a JToken such
    /// as a JObject, so readers must pull values out by key rather than cast to a shop type.
    /// </summary>
    public List<object> specialList { get; set; }

    public string icon { get; set; }

    public string icon_static { get; set; }

    public string svga_pc { get; set; }

    public string svga_app { get; set; }

    public List<object> attr { get; set; }

    public string vap_pc_url { get; set; }

    public string vap_pc_config { get; set; }

    public string vap_app_url { get; set; }

    public string vap_app_md5 { get; set; }

    public string version { get; set; }

    public string animationName { get; set; }
    public string spineName { get; set; }
    public string spine { get; set; }
    public string spineUrl { get; set; }
    public string spine1 { get; set; }
    public int moneyTypeid { get; set; }

    public string money_empty_title { get; set; }

    public string money_empty_url { get; set; }

    public int money_empty_type { get; set; }

    public int allowBuyNum { get; set; }

    public int todayBuyNum { get; set; }

    public int limitUnit { get; set; }

    public List<object> rewardList { get; set; }

    public List<MoneyListBuy> moneyList { get; set; }

    public List<MoneyIndexShowListBuy> moneyIndexShowList { get; set; }

    public int ctime { get; set; }
}
