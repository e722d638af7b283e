/*
 * Plain Json.NET data shapes for a quiz question and its answer choices. Each property is bound by
 * JsonProperty to a JSON key spelled the same way, so renaming a C# property leaves the wire
 * format unchanged.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 答题的选项
/// </summary>
public class AnswerContent
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("answer")]
    public string answer { get; set; }
}

/// <summary>
/// 答题的题目
/// </summary>
public class AnswerDatum
{
    [JsonProperty("id")]
    public int id { get; set; }
    [JsonProperty("level")]
    public int level { get; set; }
    /// <summary>
    /// Refers to an AnswerContent.id inside answers; nothing here checks that such an entry exists.
    /// </summary>
    [JsonProperty("rightAnswerId")]
    public int rightAnswerId { get; set; }
    [JsonProperty("questionType")]
    public int questionType { get; set; }
    [JsonProperty("subject")]
    public string subject { get; set; }
    [JsonProperty("answers")]
    public List<AnswerContent> answers { get; set; }
}
