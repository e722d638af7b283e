/// <summary>
/// Endpoint addresses. Every property picks the test or live host from AppConst.IS_DEV on each
/// read, so a change to the flag applies on the next read. Values with {0} placeholders are for
/// string.Format, and values ending in '=' expect the caller to append the value.
/// </summary>
public class LE_COMMON_API
{


    /// <summary>
    /// url is the file name without an extension. For example, GetAvatarUrl("abc") gives
    /// AvatarIconUrl + "abc.png", and with isPng false it gives "abc.jpg".
    /// </summary>
    public static string GetAvatarUrl(string url, bool isPng = true)
    {
        // The suffix is appended as is, with no check for an existing extension, so
        // GetAvatarUrl("abc.png") gives AvatarIconUrl + "abc.png.png".
        string houzhui = isPng ? ".png" : ".jpg";
        // AvatarIconUrl is read again on each call, so the folder follows AppConst.IS_DEV at that
        // moment. A null url concatenates as an empty string, which leaves just the folder plus
        // ".png".
        return AvatarIconUrl + url + houzhui;
    }

    /// <summary>
    /// Must end with a slash because GetAvatarUrl appends the name directly. Both branches share
    /// one host and differ only in folder.
    /// </summary>
    public static string AvatarIconUrl
    {
        get
        {
            // Dev builds read from the test folder only, so an image present only in the live
            // folder is not found while IS_DEV is true, and the reverse.
            if (AppConst.IS_DEV)
            {
                return "https://u3d-online.selrevio.com/AvatarImageTest/";
            }
            else
            {
                return "https://u3d-online.selrevio.com/AvatarImage/";
            }
        }
    }

    /// <summary>
    /// The caller appends the user ids after toUserIds=.
    /// </summary>
    public static string getPlayerDataArrUrl
    {
        get
        {
            // Nothing here escapes the appended ids. Any character with a meaning in a query
            // string, such as & or a space, must be encoded by the caller first.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/getUserEnabledAvatarInfo?toUserIds=";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/getUserEnabledAvatarInfo?toUserIds=";
            }
        }
    }

    public static string getPlayerDataUrl
    {
        get
        {
            // A full address with no query and no placeholder, so callers use the value as
            // returned. Its test and live values differ only in the host.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/home";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/home";
            }
        }
    }

    public static string getConfigInfo
    {
        get
        {
            // As with the other avatar endpoints here, only the host differs between branches, so
            // an edit to the path must be made in both to keep test and live in step.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/getConfigInfo";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/getConfigInfo";
            }
        }
    }

    public static string getWalletUrl
    {
        get
        {
            // The address carries no parameters, so anything the request needs is not part of this
            // string.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/wallet";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/wallet";
            }
        }
    }

    public static string postSaveUrl
    {
        get
        {
            // Another fixed address with no placeholder. Read it again for each request instead of
            // caching it, or a later change to IS_DEV would not apply.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/save";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/save";
            }
        }
    }

    public static string changeGenderUrl
    {
        get
        {

            // Same host pair and avatar/ path prefix as the other avatar endpoints. The test
            // branch is chosen whenever IS_DEV is true at the time of the read.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/changeGender";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/changeGender";
            }
        }
    }


    public static string changeColorUrl
    {
        get
        {
            // Fixed address with no parameters, picked per read like the rest of the class.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/changeColor";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/changeColor";
            }
        }
    }

    public static string purchaseUrl
    {
        get
        {
            // Two reads taken on either side of a change to IS_DEV return different hosts, so a
            // purchase flow that reads several endpoints can mix test and live.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/purchase";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/purchase";
            }
        }
    }

    public static string purchaseSceneUrl
    {
        get
        {
            // Fixed address on the avatar web host pair, separate from purchaseUrl only in its
            // final path segment.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/purchaseScene";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/purchaseScene";
            }
        }
    }

    public static string changeSceneUrl
    {
        get
        {
            // No parameters in the address; the test and live strings share the full path.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/changeScene";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/changeScene";
            }
        }
    }
    //saveAvatarMatching
    public static string saveAvatarMatching
    {
        get
        {
            // Fixed address on the avatar web host pair. deletePlayerAvatarMatching below takes an
            // appended matchingId instead.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/saveAvatarMatching";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/saveAvatarMatching";
            }
        }
    }
    /// <summary>
    /// The caller appends the matching id after matchingId=.
    /// </summary>
    public static string deletePlayerAvatarMatching
    {
        get
        {
            // Both branches end in matchingId=, so the result is incomplete until an id is
            // appended; used without one, the query value is empty.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/deletePlayerAvatarMatching?matchingId=";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/deletePlayerAvatarMatching?matchingId=";
            }
        }
    }
    public static string getRecommendUserList
    {
        get
        {
            // Fixed address with no parameters, under the same avatar/ path as the other avatar
            // endpoints.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/getRecommendUserList";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/getRecommendUserList";
            }
        }
    }
    /// <summary>
    /// The caller appends the search text after parameter=.
    /// </summary>
    public static string searchUserListByName
    {
        get
        {
            // Search text is appended with no escaping here, so a name containing & or a space
            // would break the query unless the caller encodes it first.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/searchUserListByName?parameter=";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/searchUserListByName?parameter=";
            }
        }
    }

    //赠送
    public static string giveAvatar
    {
        get
        {
            // Fixed address with no placeholders, on the avatar web host pair.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/giveAvatar";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/giveAvatar";
            }
        }
    }

    /// <summary>
    /// Format arguments in order are type, avatarPartSn and count.
    /// </summary>
    public static string recycleAvatar
    {
        get
        {
            // string.Format needs three arguments for this value. For example,
            // string.Format(recycleAvatar, 1, 1001, 3) ends with
            // ?type=1&avatarPartSn=1001&count=3, and fewer than three arguments throws a
            // FormatException.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/recycleAvatar?type={0}&avatarPartSn={1}&count={2}";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/recycleAvatar?type={0}&avatarPartSn={1}&count={2}";
            }
        }
    }

    public static string getPlayerGuideStep
    {
        get
        {
            // The guide endpoints sit under guide/ instead of avatar/ but use the same avatar web
            // host pair.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/guide/getPlayerGuideStep";
            }
            else
            {
                return "https://avatar-web.selrevio.com/guide/getPlayerGuideStep";
            }
        }
    }

    /// <summary>
    /// {0} is the guide step to store.
    /// </summary>
    public static string updatePlayerGuideStep
    {
        get
        {
            // For example, string.Format(updatePlayerGuideStep, 4) ends with ?guideStep=4.
            // Appending to the raw string instead would leave the literal {0} in the address.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/guide/updatePlayerGuideStep?guideStep={0}";
            }
            else
            {
                return "https://avatar-web.selrevio.com/guide/updatePlayerGuideStep?guideStep={0}";
            }
        }
    }
    
    /// <summary>
    /// {0} is the currency type.
    /// </summary>
    public static string exchangeInfo
    {
        get
        {
            // For example, string.Format(exchangeInfo, 2) ends with ?currencyType=2. The cashier
            // endpoints use the avatar web host pair under cashier/.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/cashier/exchangeInfo?currencyType={0}";
            }
            else
            {
                return "https://avatar-web.selrevio.com/cashier/exchangeInfo?currencyType={0}";
            }
        }
    }
    
    /// <summary>
    /// For example, string.Format(exchange, 1, 2, 5) ends with
    /// ?useCurrency=1&amp;needCurrency=2&amp;num=5.
    /// </summary>
    public static string exchange
    {
        get
        {
            // With fewer than three format arguments string.Format throws a FormatException. Extra
            // arguments are ignored.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/cashier/exchange?useCurrency={0}&needCurrency={1}&num={2}";
            }
            else
            {
                return "https://avatar-web.selrevio.com/cashier/exchange?useCurrency={0}&needCurrency={1}&num={2}";
            }
        }
    }
    
    /// <summary>
    /// The red point and lottery endpoints use a separate game API host pair, not the avatar web
    /// host. Their test and live host names differ by more than a suffix.
    /// </summary>
    public static string getAvatarRedPoint
    {
        get
        {
            // The path segment is getAvatarHot while the property says red point, so match on the
            // path, not the property name, when searching requests.
            if (AppConst.IS_DEV)
            {
                return "https://game-api-test.selrevio.com/unity/getAvatarHot";
            }
            else
            {
                return "https://game-api-u3d.selrevio.com/unity/getAvatarHot";
            }
        }
    }

    
    public static string clickAvatarRedPoint
    {
        // Pairs with getAvatarRedPoint on the same game API host pair, with path clickAvatarHot.
        get
        {
            if (AppConst.IS_DEV)
            {
                return "https://game-api-test.selrevio.com/unity/clickAvatarHot";
            }
            else
            {
                return "https://game-api-u3d.selrevio.com/unity/clickAvatarHot";
            }
        }
    }
    
    public static string drawPrizeData
    {
        get
        {
            // Fixed address on the game API host pair under lottery/, with no parameters.
            if (AppConst.IS_DEV)
            {
                return "https://game-api-test.selrevio.com/lottery/getAvatarConfig";
            }
            else
            {
                return "https://game-api-u3d.selrevio.com/lottery/getAvatarConfig";
            }
        }
    }
    
    /// <summary>
    /// {0} is the draw type.
    /// </summary>
    public static string doDrawPrize
    {
        get
        {
            // For example, string.Format(doDrawPrize, 1) ends with ?type=1. It shares its host
            // pair with drawPrizeData, so both follow IS_DEV together when read together.
            if (AppConst.IS_DEV)
            {
                return "https://game-api-test.selrevio.com/lottery/doAvatar?type={0}";
            }
            else
            {
                return "https://game-api-u3d.selrevio.com/lottery/doAvatar?type={0}";
            }
        }
    }
    
    public static string enableSuit
    {
        get
        {
            // Back on the avatar web host pair, unlike the game API endpoints above it.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/enableSuit";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/enableSuit";
            }
        }
    }
    
    public static string getPartRecyclePrice
    {
        get
        {
            // Carries no query, unlike recycleAvatar, which takes its type, part and count as
            // format arguments.
            if (AppConst.IS_DEV)
            {
                return "https://avatar-web-test.selrevio.com/avatar/getPartRecyclePrice";
            }
            else
            {
                return "https://avatar-web.selrevio.com/avatar/getPartRecyclePrice";
            }
        }
    }
    
}
