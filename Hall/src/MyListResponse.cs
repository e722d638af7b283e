/*
 * Wraps the list of MyList entries together with the myTabRedDot and setRedDot flags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class MyListResponse
{
    [JsonProperty("myTabRedDot")]
    public bool myTabRedDot { get; set; }

    [JsonProperty("myList")]
    public List<MyList> myList { get; set; }

    [JsonProperty("setRedDot")]
    public bool setRedDot { get; set; }
}
