/// <summary>
/// Wraps one avatar item from one of four config tables, so callers can read sn, icon, name and
/// price without knowing which table it came from. confType, fixed by the constructor used, decides
/// which config field the getters read, and the other config fields stay null. Price data is not
/// stored: each read of priceInfo, cost or currency_type looks it up through DlgAvatar.
/// </summary>
public class ItemData
	{
        /// <summary>
        /// Declaration order sets the values: AvatarParts 0, Makeup 1, Suit 2, Scene 3.
        /// </summary>
        public enum AvatarConfType
        {
            AvatarParts = 0,
            Makeup,
            Suit,
            Scene,
        }
        public AvatarConfType confType;

        public Common.Config.ConfAvatarParts confAvatarParts;
        public Common.Config.ConfMakeup confMakeup;
        public Common.Config.ConfSuit confSuit;
        public Common.Config.ConfAvatarBG confAvatarBG;

        public ReceiveItem receiveItem;

        public int count;

        /// <summary>
        /// 1 for a normal item and 2 for a gift, as set by the shared constructor. The Scene
        /// constructor skips that constructor and leaves 0, which also reads as not a gift.
        /// </summary>
        public int type;
        public bool isGift => type == 2;


        /// <summary>
        /// Reads sn from the table that matches confType. A null config for that type throws, and
        /// an undefined enum value logs and returns -1.
        /// </summary>
        public int sn
        {
            get
            {
                switch (confType)
                {
                    case AvatarConfType.AvatarParts: return confAvatarParts.sn;
                    case AvatarConfType.Makeup: return confMakeup.sn;
                    case AvatarConfType.Suit: return confSuit.sn;
                    case AvatarConfType.Scene: return confAvatarBG.sn;
                    default: Debugger.LogError("Does not contain type."); return -1;
                }
            }
        }

        public string icon
        {
            get
            {
                switch (confType)
                {
                    case AvatarConfType.AvatarParts: return confAvatarParts.icon;
                    case AvatarConfType.Makeup: return confMakeup.icon;
                    case AvatarConfType.Suit: return confSuit.icon;
                    case AvatarConfType.Scene: return confAvatarBG.icon;
                    default: Debugger.LogError("Does not contain type."); return null;
                }
            }
        }

        /// <summary>
        /// Scene has no case here, so Scene items log an error and get -1; sortWeight behaves the
        /// same way.
        /// </summary>
        public int quality_level
        {
            get
            {
                switch (confType)
                {
                    case AvatarConfType.AvatarParts: return confAvatarParts.quality_level;
                    case AvatarConfType.Makeup: return confMakeup.quality_level;
                    case AvatarConfType.Suit: return confSuit.quality_level;
                    default: Debugger.LogError("Does not contain type."); return -1;
                }
            }
        }

        public int sortWeight
        {
            get
            {
                switch (confType)
                {
                    case AvatarConfType.AvatarParts: return confAvatarParts.sortWeight;
                    case AvatarConfType.Makeup: return confMakeup.sortWeight;
                    case AvatarConfType.Suit: return confSuit.sortWeight;
                    default: Debugger.LogError("Does not contain type."); return -1;
                }
            }
        }

        /// <summary>
        /// Returns a localization ID taken from the name field of the matching table: cloth_name
        /// for parts, makeup_name for makeup and suits, and background_name for scenes.
        /// </summary>
        public int nameID
        {
            get
            {
                switch (confType)
                {
                    case AvatarConfType.AvatarParts: return confAvatarParts.cloth_name;
                    case AvatarConfType.Makeup: return confMakeup.makeup_name;
                    case AvatarConfType.Suit: return confSuit.makeup_name;
                    case AvatarConfType.Scene: return confAvatarBG.background_name;
                    default: Debugger.LogError("Does not contain type."); return -1;
                }
            }
        }


        /// <summary>
        /// Suits are priced through GetSuitPrice. Other types use GetPriceInfo, and a miss returns
        /// null, with an error logged only when sn is not a default part. For example, a default
        /// part with no price entry returns null without a log.
        /// </summary>
        public PriceInfo priceInfo
        {
            get
            {
                if(confType == AvatarConfType.Suit)
                {
                    return DlgAvatar._ins.GetSuitPrice(sn);
                }
                PriceInfo info;
                if (DlgAvatar._ins.GetPriceInfo(sn, out info))
                {
                    return info;
                }
                if (!DlgAvatar._ins.CheckIsDefaultPart(sn))
                {
                    Debugger.LogError($"GetPriceInfo({sn}) == null");
                }
                return null;
            }
        }

        /// <summary>
        /// -1 when no price is found. Every read repeats the price lookup, so reading cost and then
        /// currency_type looks it up twice.
        /// </summary>
        public int cost
        {
            get
            {
                PriceInfo info = priceInfo;
                return info == null? -1 : info.cost;
            }
        }

        public int currency_type
        {
            get
            {
                PriceInfo info = priceInfo;
                return info == null ? -1 : info.currency_type;
            }
        }

        /// <summary>
        /// Shared base for the parts, makeup and suit constructors; it sets count, receiveItem and
        /// the gift type.
        /// </summary>
        private ItemData(int count, bool isGift, ReceiveItem receiveItem) {
            this.count = count;
            this.receiveItem = receiveItem;
            type = isGift?2:1;
        }
        public ItemData(Common.Config.ConfAvatarParts confAvatarParts, int count, bool isGift = false, ReceiveItem receiveItem = null) : this(count, isGift, receiveItem)
        {
            confType = AvatarConfType.AvatarParts;
            this.confAvatarParts = confAvatarParts;
        }
        public ItemData(Common.Config.ConfMakeup confMakeup, int count, bool isGift = false, ReceiveItem receiveItem = null) : this(count, isGift, receiveItem)
        {
            confType = AvatarConfType.Makeup;
            this.confMakeup = confMakeup;
        }
        public ItemData(Common.Config.ConfSuit confSuit, int count, bool isGift = false, ReceiveItem receiveItem = null) : this(count, isGift, receiveItem)
        {
            confType = AvatarConfType.Suit;
            this.confSuit = confSuit;
        }
        public ItemData(Common.Config.ConfAvatarBG confAvatarBG)
        {
            confType = AvatarConfType.Scene;
            this.confAvatarBG = confAvatarBG;
        }
	}
