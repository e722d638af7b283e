/// <summary>
/// Chat message kinds numbered implicitly from 0, so Count is 12 and Confession 14.
/// </summary>
public enum ChatMsgType
{
    Enter,
    Text,
    Image,
    UpWheat,
    DownWheat,
    GiftToOther,
    GiftToSelf,
    CreateTeam,
    WelcomingSpeech,
    OrderSong,
    MaxRedPackage,
    WolfInvate,
    Count,
    PetExchangeGift,
    Confession,

}
