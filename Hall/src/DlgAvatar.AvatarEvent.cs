/// <summary>
/// Collects string constants used as event names for the avatar screen and related hall features,
/// with each constant's value spelled exactly like its name. They cover player data, config and
/// wallet queries; gender and scene changes; saving, buying, enabling, recycling and giving avatar
/// items; user recommendation and search; guide steps; coin recharge; and prize draws.
/// AnimationRandom passes AvartarAnim_Singing to LE_Event_Mgr.DispatchEvent when a singing action
/// is chosen. Because dispatch matches on the string value, editing a value changes which handlers
/// receive the event, while renaming only the constant does not.
/// </summary>
public class AvatarEvent
{
    public const string GetPlayerData                   = "GetPlayerData";
    public const string GetConfigInfo                   = "GetConfigInfo";
    public const string GetWalletUrl                    = "GetWalletUrl";
    //-------------------------------------------
    public const string ChangeGender                    = "ChangeGender";
    public const string PurchaseScene                   = "PurchaseScene";
    public const string ChangeScene                     = "ChangeScene";

    public const string DeletePlayerAvatarMatching      = "DeletePlayerAvatarMatching";
    public const string AvatarPostSave                  = "AvatarPostSave";
    public const string AvatarPurchase                  = "AvatarPurchase";
    public const string SaveAvatarMatching              = "SaveAvatarMatching";
    public const string AvatarEnableSuit                = "AvatarEnableSuit";
    public const string AvatarPurchaseCharacter         = "AvatarPurchaseCharacter";
    public const string AvatarEnableCharacter           = "AvatarEnableCharacter";
    
    public const string GetPartRecyclePrice             = "GetPartRecyclePrice";
    public const string RecycleAvatar                   = "RecycleAvatar";
    public const string GiveAvatar                      = "GiveAvatar";
    
    public const string GetRecommendUserList            = "GetRecommendUserList";
    public const string SearchUserListByName            = "SearchUserListByName";
    //-------------------------------------------
    public const string AvartarAnim_Singing             = "AvartarAnim_Singing";
    
    public const string GetPlayerGuideStep              = "GetPlayerGuideStep";
    public const string UpdatePlayerGuideStep           = "UpdatePlayerGuideStep";
    
    public const string GetRechargeCoinData             = "GetRechargeCoinData";
    public const string GetRechargeCoinPay              = "GetRechargeCoinPay";
    
    public const string GetDrawPrizeData                = "GetDrawPrizeData";
    public const string DoDrawPrize                     = "DoDrawPrize";
}
