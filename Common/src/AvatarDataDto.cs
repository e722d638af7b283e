/*
 * Plain data holders for the dressing feature. DressData gathers a player's owned parts, received
 * gifts, saved schemes, scenes, and the per-sex tab and outfit lists; Item, ReceiveItem, Scheme
 * and SaveAvatarData are its element types. PurchaseDto and BuyDataDto carry one purchase and its
 * cost. PriceInfo holds a price that DlgAvatar.GetSuitPrice adds up over a suit's parts.
 * PreBuyData keeps three lists of config entries tried before buying: its Add methods create a
 * list on first use and then add or remove one entry, and Clear empties whichever lists exist.
 * Fields are public and nothing here checks them, so callers must handle null lists themselves.
 */
using System;
using System.Collections.Generic;
using Common.Config;
/// <summary>
/// Per-sex data sits in separate man and woman lists for tabs, defaults and saved matchings, so
/// reading one sex's data means choosing the right list from each pair.
/// </summary>
public class DressData
{
    public int playerSex;
    public List<Item> purchasedList;
    public List<Scheme> schemeList;
    public List<ReceiveItem> receiveList;
    public int sex;
    public int characterPartId;
    public int scene;
    public List<SceneItem> purchasedSceneList;
    public List<AvatarTabData> manAvatarTabsList;
    public List<AvatarTabData> womanAvatarTabsList;
    public List<AvatarTabData> manDefaultAvatarList;
    public List<AvatarTabData> womanDefaultAvatarList;
    public List<SaveAvatarData> manMatchingList;
    public List<SaveAvatarData> womanMatchingList;
    public int lotteryOpen;// 捏脸抽奖（0开启）
}
/// <summary>A saved outfit: the matching id and the parts worn, one a tab.</summary>
public class SaveAvatarData
{
    public int matchingId;
    public List<AvatarTabData> avatarTabsList;
}

// 装扮
public class Item
{
    public int avatarPartSn;// 部件sn
    public int source;// 来源（0开通角色赠送、1普通资源商店、2局外玩法抽奖商城、3局外玩法抽奖池、4皮肤宝箱、5角色、6chat GPT、102排行榜赛季发放、103排行榜赛季转化）
    public int count;// 有限可重复购买物品的个数
    public int isLimit;//（0非限定、1限定）
    public int colorID;// 颜色（-1无）

    /// <summary>
    /// With this constructor every field keeps its default, so colorID is 0 here, not the -1 that
    /// the field note uses for no color.
    /// </summary>
    public Item() { }

    /// <summary>
    /// Sets only the part and the color. source, count and isLimit stay 0, which by the field notes
    /// reads as a non-limited item from source 0.
    /// </summary>
    public Item(int avatarPartSn, int colorID)
    {
        this.avatarPartSn = avatarPartSn;
        this.colorID = colorID;
    }
}
/// <summary>
/// 装扮方案
/// </summary>
public class Scheme
{
    public bool isUse;
    public string schemeName;
    /// <summary>
    /// Holds the same element type as SaveAvatarData.avatarTabsList, so a scheme and a saved
    /// matching describe the worn parts the same way.
    /// </summary>
    public List<AvatarTabData> useList;
    public long updateTime;
}
public class PurchaseDto
{
    public int playerSn;
    public int avatarPartSn;
    public int isSuccess;
    public int currencyType;
    /// <summary>
    /// The cost travels as a string, like the amounts in BuyDataDto, so decimal values such as
    /// 1000.001 keep their digits. Parse it before doing arithmetic.
    /// </summary>
    public string costNum;
    public string txId;
    public int propGetType;
    public int source;//（0开通角色赠送、1普通资源商店、2局外玩法抽奖商城、3局外玩法抽奖池、4皮肤宝箱、5角色、6chatGPT、101测试账号赠送）
    public int brand;
}
// 收到物品
public class ReceiveItem
{
    /// <summary>
    /// （属性商店表格的objType字段）
    /// </summary>
    public int propertyShopSn;
    /// <summary>
    /// 资源类型（از Common.LoginMgr.LikeCoinType）
    /// </summary>
    public int type;
    /// <summary>
    /// Starts at -1, so an entry whose part was never set counts toward no suit part in
    /// DlgAvatar.CheckSuitState, which matches on this field and adds its count.
    /// </summary>
    public int avatarPartSn = -1;// 部件sn
    public int count;// 有限可重复购买物品的个数
    public int isLimit;//（0非限定、1限定）
    public string iconUrl;// 赠送者头像
}

/// <summary>
/// Request body for a purchase: the part sns to buy, one amount string per currency, currencyType
/// to pick which currency is spent, and isRenew to tell a plain buy from a renewal.
/// </summary>
public class BuyDataDto
{
    /// <summary>
    /// 商品sn
    /// </summary>
    public List<int> avatarPartList;
    /// <summary>
    /// 幸运币
    /// </summary>
    public string coinNum;//花费幸运币：1000.001
    /// <summary>
    /// 商店模型金币
    /// </summary>
    public string xiuCoinNum;//花费AI修币：1000.001
    /// <summary>
    /// 钻石
    /// </summary>
    public string diamondNum;//花费钻石：1000.001
    /// <summary>
    /// 1幸运币 ，2AI修币，3钻石
    /// </summary>
    public int currencyType;
    /// <summary>
    /// （1普通购买 2续费）
    /// </summary>
    public int isRenew;
}
public class BuyData
{
    /// <summary>
    /// 操作用（当选中的item与传入parts都满足的checkbox标记为选中）
    /// </summary>
    public System.Collections.Generic.List<int> cLoths;
    public int propGetType;//道具获取方式（0个人兑换，1wolf开箱）
}
public class PeopleAvatarResult
{
    /// <summary>
    /// An array, not a List, with one AvatarInfo per player.
    /// </summary>
    public AvatarInfo[] avatarList;
}
public class AvatarInfo
{
    /// <summary>
    /// 主播ID
    /// </summary>
    public int playerSn;
    /// <summary>
    /// 换装模版，每10个角色部件，一个模版,0是默认模版，优先读全身
    /// </summary>
    public int avatarTemplate;
    /// <summary>
    /// 部件sn（同一左右同时存在时，左优于右）
    /// </summary>
    public List<int> parts;
}
/// <summary>
/// The lists start null and are created lazily by the matching Add overload. Until then Clear skips
/// them through its null-conditional calls, and readers must check for null.
/// </summary>
public class PreBuyData
{
    public List<Common.Config.ConfAvatarParts> singleBuyTrys;
    public List<Common.Config.ConfSuit> suitBuyTrys;
    public List<Common.Config.ConfAvatarPurchase> purchaseBuyTrys;
    public void Clear()
    {
        singleBuyTrys?.Clear();
        suitBuyTrys?.Clear();
        purchaseBuyTrys?.Clear();
    }
    /// <summary>
    /// Adds conf when isAdd is true and otherwise removes its first occurrence. Adding does not
    /// check for duplicates, so a part can be held twice and one remove drops only one copy.
    /// </summary>
    public void Add(ConfAvatarParts conf, bool isAdd)
    {
        if (singleBuyTrys == null)
        {
            singleBuyTrys = new List<Common.Config.ConfAvatarParts>();
        }
        if (isAdd)
        {
            singleBuyTrys.Add(conf);
        }
        else
        {
            singleBuyTrys.Remove(conf);
        }
    }
    public void Add(ConfSuit conf, bool isAdd)
    {
        if (suitBuyTrys == null)
        {
            suitBuyTrys = new List<Common.Config.ConfSuit>();
        }
        if (isAdd)
        {
            suitBuyTrys.Add(conf);
        }
        else
        {
            suitBuyTrys.Remove(conf);
        }
    }
    /// <summary>
    /// Has the same effect as the (ConfAvatarParts, bool) overload with the arguments in the other
    /// order; both write to singleBuyTrys.
    /// </summary>
    public void Add(bool isAdd, ConfAvatarParts conf)
    {
        if (singleBuyTrys == null)
        {
            singleBuyTrys = new List<Common.Config.ConfAvatarParts>();
        }
        if (isAdd)
        {
            singleBuyTrys.Add(conf);
        }
        else
        {
            singleBuyTrys.Remove(conf);
        }
    }
    /// <summary>
    /// Unlike the other overloads, this one checks Contains before adding, so each purchase entry
    /// is held at most once and a single remove clears it.
    /// </summary>
    public void Add(ConfAvatarPurchase conf, bool isAdd)
    {
        if (purchaseBuyTrys == null)
        {
            purchaseBuyTrys = new List<Common.Config.ConfAvatarPurchase>();
        }
        if (isAdd)
        {
            if (!purchaseBuyTrys.Contains(conf))
            {
                purchaseBuyTrys.Add(conf);
            }
        }
        else
        {
            purchaseBuyTrys.Remove(conf);
        }
    }
}
public class PriceInfo
{
    public int sn;
    public int currency_type;
    public int cost;
    /// <summary>
    /// 1金币 2修币 3钻石
    /// </summary>
    public int cost_type;
    /// <summary>
    /// Arguments map to sn, currency_type, cost and cost_type in that order. GetSuitPrice starts
    /// from (id, -1, 0, 1) and uses currency_type -1 to mean no currency seen yet.
    /// </summary>
    public PriceInfo(int id, int curType, int cost, int costType)
    {
        this.sn = id; this.currency_type = curType; this.cost = cost; cost_type = costType;
    }
}
