/*
 * Maps the JSON payload for entering a game room: room identity (cid, roomId, roomName), type
 * codes and player count, and several channel-name and token strings for voice channels. Each
 * string defaults to null when its key is absent, so callers check every channel and token pair
 * separately.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class Msg33_Sub89_EnterGame
    {
        /// <summary>
        /// cid is numeric here while roomId is text, so the two identifiers cannot be compared
        /// without a conversion.
        /// </summary>
        [JsonProperty("cid")] public int cid { get; set; }

        [JsonProperty("roomId")] public string roomId { get; set; }

        [JsonProperty("roomName")] public string roomName { get; set; }

        [JsonProperty("gameType")] public int gameType { get; set; }

        [JsonProperty("roomType")] public int roomType { get; set; }

        [JsonProperty("gameUserNum")] public int gameUserNum { get; set; }

        [JsonProperty("typeId")] public int typeId { get; set; }

        [JsonProperty("channelName")] public string channelName { get; set; }


        //声网频道名
        [JsonProperty("agoraChannelName")] public string agoraChannelName { get; set; }

        //声网token
        [JsonProperty("agoraChannelToken")] public string agoraChannelToken { get; set; }

        //声网token
        [JsonProperty("token")] public string token { get; set; }
        /// <summary>
        /// 狼人杀声网频道名
        /// </summary>
        [JsonProperty("agoraWolfChannelName")]
        public string agoraWolfChannelName { get; set; }
        /// <summary>
        /// 狼人杀声网token
        /// </summary>
        [JsonProperty("agoraWolfChannelToken")]
        public string agoraWolfChannelToken { get; set; }

        // 是否接入Unity
        [JsonProperty("is_u3d")]
        public int is_u3d { get; set; }
        /// <summary>
        /// Like is_u3d above, verTypeid is an int flag or code, compared numerically and 0 when
        /// absent.
        /// </summary>
        [JsonProperty("verTypeid")]
        public int verTypeid { get; set; }
    }
}
