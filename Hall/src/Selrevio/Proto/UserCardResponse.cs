/*
 * A user-card reply read from JSON. error and error_msg report the outcome, data lists Datum
 * entries that each hold an image and a time string, and label_list gives labels by id and name.
 * type, is_invite and is_wheatinvite are integers.
 */
using System.Collections.Generic;

namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class Datum
    {
        [JsonProperty("image")]
        public string image { get; set; }
    
        [JsonProperty("time")]
        public string time { get; set; }
    }

    public class UserCardLabel
    {
        [JsonProperty("label_id")]
        public int label_id { get; set; }
    
        [JsonProperty("label_name")]
        public string label_name { get; set; }
    }

    public class UserCardResponsedData
    {
        [JsonProperty("error")]
        public int error { get; set; }
    
        [JsonProperty("error_msg")]
        public string error_msg { get; set; }
    
        /// <summary>
        /// Null, not empty, when data is absent or null, so iterate only after a null check.
        /// </summary>
        [JsonProperty("data")]
        public List<Datum> data { get; set; }
    
        [JsonProperty("type")]
        public int type { get; set; }
    
        [JsonProperty("label_list")]
        public List<UserCardLabel> label_list { get; set; }
    
        [JsonProperty("is_invite")]
        public int is_invite { get; set; }
    
        [JsonProperty("is_wheatinvite")]
        public int is_wheatinvite { get; set; }
    }
}
