/*
 * Course test result with right, wrong and total counts. With no JsonProperty attributes, Json.NET
 * matches JSON keys to these property names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 课件测试的结果数据
/// </summary>
public class CourseCompleteData
{
    public int result { get; set; }

    public string resultDesc { get; set; }

    public int rightCount { get; set; }

    public int wrongCount { get; set; }

    public int totalCount { get; set; }

    public string score { get; set; }

    public string toast { get; set; }
}
