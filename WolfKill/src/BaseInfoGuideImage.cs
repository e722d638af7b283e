/*
 * One page of BaseInfo.guideImages, keyed by pageNo, with its description text and image URL
 * string.
 */
using Newtonsoft.Json;

public class BaseInfoGuideImage
{
    [JsonProperty("pageNo")]
    public int pageNo { get; set; }

    [JsonProperty("pageDesc")]
    public string pageDesc { get; set; }

    [JsonProperty("imageUrl")]
    public string imageUrl { get; set; }
}
