/*
 * Maps two replies. YouthResponse carries the youth mode state: an open flag, pwd, description
 * lines for opening and closing, card_auth and force_tips. GiftResponse is an error-code envelope
 * around a gift item list, with a navid and display tabs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Selrevio
{
    
    /// <summary>
    /// 青少年模式
    /// </summary>
    public class YouthResponse
    {
        [JsonProperty("open")]
        public int open { get; set; }
        [JsonProperty("pwd")]
        public int pwd { get; set; }
        [JsonProperty("desc_open")]
        public List<string> desc_open { get; set; }
        [JsonProperty("desc_close")]
        public List<string> desc_close { get; set; }
        [JsonProperty("card_auth")]
        public int card_auth { get; set; }
        
        /// <summary>
        /// 是否已成年
        /// 两个进入青少年模式的页面都会更新这个字段，因此不需要再另外拉接口确认是否已成年
        /// </summary>
        [JsonProperty("force_tips")]
        public int force_tips { get; set; }
    }
    
    /// <summary>
    /// Unlike KTVSettingResponse, data here is a list rather than a single object.
    /// </summary>
    public class GiftResponse
    {
        [JsonProperty("data")]
        public List<GiftItemResponse> data { get; set; }
        [JsonProperty("error")]
        public int error { get; set; }
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
        [JsonProperty("navid")]
        public int navid { get; set; }
        [JsonProperty("tabs")]
        public List<Tab> tabs { get; set; }
    }
    public class Tab
    {
        [JsonProperty("id")]
        public int id { get; set; }
    
        [JsonProperty("title")]
        public string title { get; set; }
    
        [JsonProperty("num")]
        public int num { get; set; }
    
        /// <summary>
        /// Visibility is an int rather than a bool, so callers compare it against numbers.
        /// </summary>
        [JsonProperty("is_show")]
        public int is_show { get; set; }
    }
}
