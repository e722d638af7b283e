/*
 * Json.NET shapes for a gift barrage message: GiftBarrageData names the room (cid), the sender
 * Userinfo, the recipient and count, and an optional box. It also holds a nested
 * GiftBarrageItemResponse with title, picture and diamond value.
 */
using Newtonsoft.Json;

namespace Selrevio.Proto
{
    public class GiftBarrageData
    {
        [JsonProperty("cid")]
        public int cid { get; set; }
        
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
        
        [JsonProperty("giftUsername")]
        public string giftUsername { get; set; }
        
        [JsonProperty("gift")]
        public GiftBarrageItemResponse gift { get; set; }
        
        [JsonProperty("giftnum")]
        public int giftnum { get; set; }
        
        [JsonProperty("chatname")]
        public string chatname { get; set; }
        
        [JsonProperty("boxnum")]
        public int boxnum { get; set; }
        
        [JsonProperty("boxname")]
        public string boxname { get; set; }
        /// <summary>
        /// self and queue are plain ints that stay 0 when their keys are absent.
        /// </summary>
        [JsonProperty("self")]
        public int self { get; set; }
        [JsonProperty("queue")]
        public int queue { get; set; }
    }
    
    public class GiftBarrageItemResponse
    {
        [JsonProperty("title")]
        public string title { get; set; }
        
        [JsonProperty("pic")]
        public string pic { get; set; }
        
        /// <summary>
        /// diamond is the value of one gift; nothing here multiplies it by giftnum.
        /// </summary>
        [JsonProperty("diamond")]
        public int diamond { get; set; }
    }
}
