/*
 * A sign-in request shape for the socket. LoginSignRequest carries room, uid, time, token, ver and
 * multi, and nests a LoginPlatform of device and app identifiers under data_statistics. Json.NET
 * writes each member under its JsonProperty key.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class LoginPlatform
    {
        [JsonProperty("platform")]
        public int platform { get; set; }
    
        [JsonProperty("appcode")]
        public string appcode { get; set; }
    
        [JsonProperty("systemcode")]
        public string systemcode { get; set; }
    
        [JsonProperty("phonemodel")]
        public string phonemodel { get; set; }
    
        [JsonProperty("userid")]
        public int userid { get; set; }
    
        [JsonProperty("umengcode")]
        public string umengcode { get; set; }
    
        [JsonProperty("clientmac")]
        public string clientmac { get; set; }
    
        [JsonProperty("sessionid")]
        public string sessionid { get; set; }
    
        [JsonProperty("deviceid")]
        public string deviceid { get; set; }
    }

    public class LoginSignRequest
    {
        [JsonProperty("room")]
        public int room { get; set; }
    
        [JsonProperty("uid")]
        public int uid { get; set; }
    
        /// <summary>
        /// An int holds at most 2147483647, so a larger number in the JSON fails to convert.
        /// </summary>
        [JsonProperty("time")]
        public int time { get; set; }
    
        [JsonProperty("token")]
        public string token { get; set; }
    
        [JsonProperty("ver")]
        public int ver { get; set; }
    
        /// <summary>
        /// If left null, the key is still written as null under Json.NET's default null handling.
        /// </summary>
        [JsonProperty("data_statistics")]
        public LoginPlatform data_statistics { get; set; }
    
        [JsonProperty("multi")]
        public int multi { get; set; }
    }
}
