/*
 * JSON shapes for chat-room socket traffic, each mapped by Json.NET through its JsonProperty key
 * names. The envelope types ChatEnterMsgResponse and TextMsgResponse carry typeid and cid and map
 * the JSON key data onto a typed responseData member, so the C# name differs from the wire name.
 * Message bodies share the Userinfo type for the sender, and ChatDatum holds text and image fields
 * in one record.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;
 
    public class ChatEnterMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    
        [JsonProperty("type")]
        public int type { get; set; }
    
        [JsonProperty("cid")]
        public int cid { get; set; }
    
        /// <summary>
        /// The wire key is data; the name responseData exists only on the C# side.
        /// </summary>
        [JsonProperty("data")]
        public ChatEnterMsgResponseData responseData { get; set; }
    }
    
    public class Msg36BaseData
    {
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    
        /// <summary>
        /// Unlike in the text message types, type is an int here, so a JSON value that is not a
        /// number will not convert into it.
        /// </summary>
        [JsonProperty("type")]
        public int type { get; set; }
    
        [JsonProperty("message")]
        public string message { get; set; }
    }

    /// <summary>
    /// TextMsgRequestData and TextMsgResponseData have the same three members and keys, so a body
    /// serialized from one deserializes into the other.
    /// </summary>
    public class TextMsgRequestData
    {
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    
        [JsonProperty("type")]
        public string type { get; set; }
    
        [JsonProperty("message")]
        public string message { get; set; }
    }
    
    public class TextMsgResponseData
    {
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    
        [JsonProperty("type")]
        public string type { get; set; }
    
        [JsonProperty("message")]
        public string message { get; set; }
    }

    public class ChatDatum
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }

        [JsonProperty("uid")]
        public int uid { get; set; }
    
        [JsonProperty("thumb")]
        public string thumb { get; set; }
    
        [JsonProperty("image")]
        public string image { get; set; }
    
        [JsonProperty("ctime")]
        public int ctime { get; set; }
    
        /// <summary>
        /// ratio is a double here, but a string in ImageMsgResponseData and an int in
        /// WolfInvateDataResponse.
        /// </summary>
        [JsonProperty("ratio")]
        public double ratio { get; set; }
    
        [JsonProperty("state")]
        public int state { get; set; }
    
        [JsonProperty("face")]
        public int face { get; set; }
    
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    
        [JsonProperty("message")]
        public string message { get; set; }
    }
    
    public class TextMsgResponse
    {
        [JsonProperty("typeid")]
        public int typeid { get; set; }
    
        [JsonProperty("cid")]
        public int cid { get; set; }
    
        /// <summary>
        /// uid is a string in this envelope, unlike the int uid used in the other types here.
        /// </summary>
        [JsonProperty("uid")]
        public string uid { get; set; }
    
        [JsonProperty("data")]
        public TextMsgResponseData responseData { get; set; }
    }
    
    public class ImageMsgResponseData
    {
        [JsonProperty("userinfo")]
        public Userinfo userinfo { get; set; }
    
        [JsonProperty("type")]
        public string type { get; set; }
    
        [JsonProperty("thumb")]
        public string thumb { get; set; }
    
        [JsonProperty("image")]
        public string image { get; set; }
    
        [JsonProperty("ratio")]
        public string ratio { get; set; }
    
        /// <summary>
        /// Defaults to false when the key is absent.
        /// </summary>
        [JsonProperty("payEmoji")]
        public bool payEmoji { get; set; }
    
        [JsonProperty("version")]
        public string version { get; set; }
    
        [JsonProperty("to")]
        public string to { get; set; }
    
        [JsonProperty("sessionid")]
        public string sessionid { get; set; }
    
        [JsonProperty("uniqid")]
        public string uniqid { get; set; }
    }
}
