/*
 * Course questions for deserialization. CourseQuestionData holds the question list and two counts,
 * each CourseQuestion holds its options, and each QuestionOption records whether it is right and
 * whether it was selected.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 问题
/// </summary>
public class CourseQuestion
{
    public int answerResult { get; set; }

    public bool answerRight { get; set; }

    public int id { get; set; }

    public int questionModule { get; set; }

    public string questionName { get; set; }

    public List<QuestionOption> questionOptions { get; set; }

    public int questionSort { get; set; }

    public int questionOpenType { get; set; }

    public string questionVideoUrl { get; set; }

    public int questionGuiceId { get; set; }

    public int questionGuiceType { get; set; }

    public string questionGuiceUrl { get; set; }

    public string questionDesc { get; set; }

    public int learnTime { get; set; }
}

/// <summary>
/// 问题的选项
/// </summary>
public class QuestionOption
{
    public bool answerRight { get; set; }

    public bool answerSelect { get; set; }

    public int id { get; set; }

    public string questionDesc { get; set; }

    public string showName { get; set; }
}

public class CourseQuestionData
{
    /// <summary>
    /// Nothing here ties totalQtCount or answerQtCount to the length of this list.
    /// </summary>
    public List<CourseQuestion> courseQuestions { get; set; }

    public int totalQtCount { get; set; }
    public int answerQtCount { get; set; }
}
