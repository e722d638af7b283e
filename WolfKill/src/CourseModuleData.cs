/*
 * Describes a course's modules and the answer-mode state around them. CourseModuleData carries
 * integer flags plus a list of CourseModuleItemData, one per module, each holding its video link
 * and progress state as ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 课件的模块标签
/// </summary>
public class CourseModuleItemData
{
    public int moduleType { get; set; }

    public string moduleName { get; set; }

    public string labelDesc { get; set; }

    public string videoUrl { get; set; }

    public int canAnswer { get; set; }

    public int passResult { get; set; }

    public int currHasScore { get; set; }

    public int watchState { get; set; }

    public int hitState { get; set; }
}

public class CourseModuleData
{
    public int inAnswerMode { get; set; }

    public int inAnswerModule { get; set; }

    public int canSkipTime { get; set; }

    public List<CourseModuleItemData> courseModules { get; set; }
}
