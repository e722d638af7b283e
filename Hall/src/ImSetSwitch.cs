/*
 * Carries one integer switch flag, read from the JSON key open.
 */
using Newtonsoft.Json;

public class ImSetSwitch
{
    [JsonProperty("open")]
    public int open { get; set; }
}
