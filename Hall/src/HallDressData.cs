using System.Collections.Generic;

/// <summary>
/// The dressing server's requests (CS) and replies (SC). Each is a DressDataBase of itself, so it
/// is written with ToJson and read with FromJson; a reply's code is 0 on success, else message
/// says why.
/// </summary>
public class SaveCS : DressDataBase<SaveCS>
{
    public List<SaveAvatarVo> avatarPartSn = new List<SaveAvatarVo>();

    /// <summary>One worn part: its tab, the part, its colour and its kind.</summary>
    public class SaveAvatarVo
    {
        public int tabSn;
        public int partSn;
        public int colorSn;
        public int type;

        public SaveAvatarVo() { }

        public SaveAvatarVo(int tabSn, int partSn, int colorSn, int type = 0)
        {
            this.tabSn = tabSn;
            this.partSn = partSn;
            this.colorSn = colorSn;
            this.type = type;
        }
    }
}

public class PurchaseCS : DressDataBase<PurchaseCS>
{
    public List<SaveAvatarVo> avatarPartSn = new List<SaveAvatarVo>();
    public int targetId;
    public int roomId;
    public int pay_confirm;

    public class SaveAvatarVo : SaveCS.SaveAvatarVo
    {
        public SaveAvatarVo() { }

        public SaveAvatarVo(int tabSn, int partSn, int colorSn) : base(tabSn, partSn, colorSn) { }
    }
}

public class PurchaseSC : DressDataBase<PurchaseSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public List<SaveCS.SaveAvatarVo> buyParts;
        /// <summary>The currencies the purchase lacks.</summary>
        public List<ConvertData> result;
    }

    /// <summary>A currency the purchase lacks: its type (1 diamonds), how much is needed and the
    /// balance held.</summary>
    public class ConvertData
    {
        public int type;
        public int needNum;
        public int balance;
    }
}

public class WalletDataSC : DressDataBase<WalletDataSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public int diamond;
        public long golds;
        public long money;
        public int xiuTicket;
        public string diamondStr;
        public string goldsStr;
        public string xiuTicketStr;
    }
}

public class ExchangeInfoSC : DressDataBase<ExchangeInfoSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public int isLeader;
        public WalletDataSC.Data wallet;
        public List<int> currencyList;
    }
}

public class GiveAvatarCS : DressDataBase<GiveAvatarCS>
{
    public int targetPlayerId;
    public List<Data> giveAvatarVoList;

    public class Data
    {
        public int avatarPartSn;
        public int colorSn;
        public int rankLevel;
        public int count;

        public Data() { }

        public Data(int avatarPartSn, int colorSn, int rankLevel, int count)
        {
            this.avatarPartSn = avatarPartSn;
            this.colorSn = colorSn;
            this.rankLevel = rankLevel;
            this.count = count;
        }
    }
}

public class GiveAvatarSC : DressDataBase<GiveAvatarSC>
{
    public int code;
    public string message;
    public List<Data> data;

    public class Data
    {
        public int avatarPartSn;
        public int count;
    }
}

public class DrawPrizeSC : DressDataBase<DrawPrizeSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public List<PackData> cfgLotteryRewardsList;
        public int luckyVal;
        public int maxLuckyVal;
        public int price;
        public int priceTen;
    }

    public class PackData
    {
        public int positionID;
        public int qualityLevel;
        public string rewardIconID;
    }
}

public class DoDrawPrizeSC : DressDataBase<DoDrawPrizeSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public List<PackData> rewardsItems;
        public int luckyVal;
    }

    public class PackData
    {
        public int positionID;
        public int itemId;
        public int num;
        public int price;
    }
}

public class RecommendUserList : DressDataBase<RecommendUserList>
{
    public int code;
    public string message;
    public List<RecommendUserInfo> data;

    public class RecommendUserInfo
    {
        public int userId;
        public string name;
        public string avatar;
    }
}
public class RecommendUserListSC : DressDataBase<RecommendUserListSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public List<RecommendUserList.RecommendUserInfo> recommendUserInfoList;
    }
}

/// <summary>The dressing shop's prices: of makeups, suits, backgrounds and, by cloth kind, parts.</summary>
public class ConfigInfoSC : DressDataBase<ConfigInfoSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public List<PriceInfo> makeupPriceList;
        public List<PriceInfo> suitPriceList;
        public List<PriceInfo> avatarBgPriceList;
        public List<PartPriceInfo> avatarPartPriceInfoList;

        /// <summary>The sns a price list prices, in its order; empty for none.</summary>
        public List<int> GetPriceList(List<PriceInfo> list)
        {
            var sns = new List<int>();
            if (list != null)
            {
                foreach (var one in list)
                {
                    sns.Add(one.sn);
                }
            }
            return sns;
        }
    }

    public class PartPriceInfo
    {
        public int clothType;
        public List<PriceInfo> priceInfoList;
    }
}

/// <summary>A scene bought: data is its sn.</summary>
public class PurchaseSceneSC : DressDataBase<PurchaseSceneSC>
{
    public int code;
    public string message;
    public int data;
}

public class ChangeSceneSC : DressDataBase<ChangeSceneSC>
{
    public int code;
    public string message;
}

public class EnableCharacterSC : DressDataBase<EnableCharacterSC>
{
    public int code;
    public string message;
}

/// <summary>A saved outfit deleted: data is its matching id.</summary>
public class DeletePlayerAvatarMatchingSC : DressDataBase<DeletePlayerAvatarMatchingSC>
{
    public int code;
    public string message;
    public long data;
}

/// <summary>What recycling a part pays back, and in which currency.</summary>
public class PartRecyclePriceSC : DressDataBase<PartRecyclePriceSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public int recyclePrice;
        public int costType;
    }
}

/// <summary>Whether the dressing entry shows its red dot.</summary>
public class AvatarRedPointSC : DressDataBase<AvatarRedPointSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public bool avatarHot;
    }
}

/// <summary>How many of a part the user holds.</summary>
public class AvatarRecycleInfo
{
    public int avatarPartSn;
    public int count;
}

/// <summary>The dressing server's reply to saving the worn outfit: code 0 on success.</summary>
public class SaveSC : DressDataBase<SaveSC>
{
    public int code;
    public string message;
}

/// <summary>The reply to saving an outfit to the list: the list (by sex) it went to and the
/// outfit as saved.</summary>
public class SaveAvatarMatchingSC : DressDataBase<SaveAvatarMatchingSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public int sex;
        public SaveAvatarData playerAvatarMatchingVo;
    }
}

/// <summary>The new player's guide step (0 while it has not been seen).</summary>
public class GetPlayerGuideStepSC : DressDataBase<GetPlayerGuideStepSC>
{
    public int code;
    public string message;
    public int data;
}

public class UpdatePlayerGuideStepSC : DressDataBase<UpdatePlayerGuideStepSC>
{
    public int code;
    public string message;
}

public class ChangeGenderSC : DressDataBase<ChangeGenderSC>
{
    public int code;
    public string message;
}

/// <summary>The reply to recycling a part: the currency and amount given back, the page it was
/// recycled from (AvatarPageType) and the counts of the parts now held.</summary>
public class RecycleSC : DressDataBase<RecycleSC>
{
    public int code;
    public string message;
    public Data data;

    public class Data
    {
        public int addCurrencyType;
        public int addCurrencyNum;
        public int type;
        public List<AvatarRecycleInfo> avatarPartCountInfos;
    }
}

/// <summary>The reply to exchanging diamonds for coins.</summary>
public class ExchangeSC : DressDataBase<ExchangeSC>
{
    public int code;
    public string message;
}
