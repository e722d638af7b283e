using System.Collections.Generic;
using Selrevio.Proto;

/// <summary>One gift of the gift panel, its bag count and price.</summary>
public class GiftItemResponse
{
    public int id { get; set; }
    public string Title { get; set; }
    public string Pic { get; set; }
    public int Price { get; set; }
    public int Worth { get; set; }
    public int Type { get; set; }
    public int Num { get; set; }
    public string Tag { get; set; }
    public string Intro { get; set; }
}

/// <summary>A seat on the mic in a room and who sits there.</summary>
public class WheatResponse
{
    public int position { get; set; }
    public int uid { get; set; }
    public string nickname { get; set; }
    public string avatar { get; set; }
    public string heads { get; set; }
    public int head_play { get; set; }
    public string voices { get; set; }
    public int charm { get; set; }
    public int owner { get; set; }
    public int live_rec { get; set; }
    public bool is_lead_singer { get; set; }
    public int is_prepare { get; set; }
    public int wheat_switch { get; set; }
    public int isnew { get; set; }
}

/// <summary>A member of a team room's line-up.</summary>
public class TeamUserData
{
    public int position { get; set; }
    public int uid { get; set; }
    public string nickname { get; set; }
    public string avatar { get; set; }
    public string heads { get; set; }
    public string voices { get; set; }
    public int isnew { get; set; }
}

namespace Selrevio.Proto
{
    /// <summary>A gift sent in a room, as the room message tells it: what to show (svga, picture,
    /// video), from whom and to whom.</summary>
    public class ShowGiftResponse
    {
        public int giftid { get; set; }
        public int count { get; set; }
        public string pathpic { get; set; }
        public string pathsvga { get; set; }
        public int showtype { get; set; }
        public int tipstype { get; set; }
        public string boxname { get; set; }
        public int boxnum { get; set; }
        public string box_icon { get; set; }
        public UserInfoResponsedData userinfo { get; set; }
        public List<ShowGiftToUserInfo> touserinfo { get; set; }
        public string video_app_url { get; set; }
        public int? video_type { get; set; }
        public int video_sound { get; set; }
    }

    /// <summary>A user as the room and gift messages carry them.</summary>
    public class UserInfoResponsedData
    {
        public int uid { get; set; }
        public string nickname { get; set; }
        public string name { get; set; }
        public string avatar { get; set; }
        public int sex { get; set; }
        public int vip { get; set; }
        public string vipicon { get; set; }
        public int teacher { get; set; }
        public string medal { get; set; }
        public string color { get; set; }
        public int age { get; set; }
        public List<ServiceResponse> services { get; set; }
    }

    /// <summary>One receiver of a gift.</summary>
    public class ShowGiftToUserInfo
    {
        public int userid { get; set; }
        public string username { get; set; }
        public string color { get; set; }
    }

    /// <summary>The user's money, as the money request answers it: diamonds, magic number and
    /// coins, each also as the text shown.</summary>
    public class MoneyResponse
    {
        public int error { get; set; }
        public string error_msg { get; set; }
        public int diamond { get; set; }
        public string diamond_str { get; set; }
        public int number { get; set; }
        public string number_str { get; set; }
        public string money_str { get; set; }
    }
}
