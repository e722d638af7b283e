/*
 * Holds process-wide session state in static members: one UserData instance with profile, room and
 * authorization fields, a cookie string and a shared CookieContainer for System.Net requests.
 * Because the class is static, every reader and writer works on these same instances.
 */
using System.Net;

namespace Selrevio.Const
{
    public class UserData
    {
        public string cid = "";
        public string channelKey = "";
        public string channelName = "";
        public int destroyRoomAuth = 0;
        public int gameType = 0;
        public string headImg = "";
        public string userImg = "";
        public int managePlayerAuth = 0;
        public string nickName = "";
        public int uid = 0;
        public string roomChannelName = "";
        public string roomId = "";
        public string roomName = "";
        public int roomTypeId = 0;
        public int sex = 1;
        public string token = "";
        public int vip = 0;
        public int is_new_reg = 0; // 0/1
        public int is_captain = 0; // 0/1
        public string vipicon = "";
        public string coins_str = "";
        public string diamond_str = "";
    }

    public static class Store
    {
        /// <summary>
        /// cookies
        /// </summary>
        public static string CookieValue { get; set; }
        /// <summary>
        /// Created once when Store is first used, so every field starts at its default (empty
        /// strings, zeros, sex 1) until code assigns it.
        /// </summary>
        public static UserData userData = new UserData();
        /// <summary>
        /// One container is shared by any request that is given it, so cookies set by one response
        /// are sent on later requests to matching hosts.
        /// </summary>
        public static CookieContainer SELREVIO_COOKIES = new CookieContainer();
    }
}
