/*
 * One entry read from JSON in which every member is a string, price included. Any arithmetic on it
 * needs the caller to parse the text first.
 */
namespace Selrevio.Proto
{
    using global::System.Collections.Generic;
    using Newtonsoft.Json;

    public class ServiceResponse
    {
        [JsonProperty("dtid")]
        public string dtid { get; set; }
    
        [JsonProperty("title")]
        public string title { get; set; }
    
        [JsonProperty("grading")]
        public string grading { get; set; }
    
        [JsonProperty("sid")]
        public string sid { get; set; }
    
        [JsonProperty("price")]
        public string price { get; set; }
    
        [JsonProperty("unit")]
        public string unit { get; set; }
    }
}
