/*
 * Json.NET shapes for a self box-opening message. SelfOpenBoxMsgData names the box and count, the
 * routing fields and the opener's Userinfo. Its giftinfo list holds entries, each a gift name and
 * picture with the BoxToUser recipients who got it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class SelfOpenBoxMsgData
    {
        [JsonProperty("self")]
        public int self { get; set; }
        
        [JsonProperty("boxname")]
        public string boxname { get; set; }
        
        [JsonProperty("boxnum")]
        public int boxnum { get; set; }
        
        [JsonProperty("box_icon")]
        public string box_icon { get; set; }
        
        [JsonProperty("giftinfo")]
        public List<OpenBoxGiftinfo> giftinfo  { get; set; }
        
        /// <summary>
        /// version and type are ints here, while the chat and wheat messages read their version and
        /// type keys as strings.
        /// </summary>
        [JsonProperty("version")]
        public int version { get; set; }
        
        [JsonProperty("type")]
        public int type { get; set; }
        
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
        
        [JsonProperty("to")]
        public string to { get; set; }
    }
    
    public class OpenBoxGiftinfo
    {
        [JsonProperty("giftname")]
        public string giftname { get; set; }
        
        [JsonProperty("users")]
        public List<BoxToUser> users  { get; set; }
        
        [JsonProperty("giftpic")]
        public string giftpic { get; set; }
    }
    
    public class BoxToUser
    {
        /// <summary>
        /// uid is an int here, while the wheat envelopes read uid as a string.
        /// </summary>
        [JsonProperty("uid")]
        public int uid { get; set; }
        
        [JsonProperty("nickname")]
        public string nickname { get; set; }
        
        [JsonProperty("num")]
        public int num { get; set; }
        
        [JsonProperty("color")]
        public string color { get; set; }
    }
}
