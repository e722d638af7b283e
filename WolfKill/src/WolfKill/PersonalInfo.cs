/*
 * Holds one player's uid, nickname, seat, tag flag, player data response and request string.
 */
using LitJson;

namespace WolfKill
{
    public class PersonalInfo
    {

        public int uid;
        public string NickName;
        public SeatInfo seatInfo;
        public bool showTag;
        public PlayerDataResponse playerInfo;
        public string requestStr;
    }
}
