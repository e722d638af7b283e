/*
 * Response with an error code plus a WKInfo of attent, black and name. WKService has no members,
 * so Json.NET drops any fields under service during deserialization.
 */
using Newtonsoft.Json;

///<summary>
/// 老师主页信息
///</summary>
public class WKInfo
{
    [JsonProperty("attent")]
    public int attent { get; set; }

    [JsonProperty("black")]
    public int black { get; set; }

    [JsonProperty("name")]
    public string name { get; set; }
}

public class WKTeacherMainInfo
{
    [JsonProperty("error")]
    public int error { get; set; }

    [JsonProperty("service")]
    public WKService service { get; set; }

    [JsonProperty("info")]
    public WKInfo info { get; set; }
}

public class WKService
{
    
}
