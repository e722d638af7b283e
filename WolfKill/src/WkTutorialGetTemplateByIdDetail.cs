using System.Collections.Generic;
using Newtonsoft.Json;

//教程列表

/// <summary>
/// 教程模板详情
/// </summary>
public class WkTutorialGetTemplateByIdDetail {
    /// <summary>
    /// 模板ID
    /// </summary>
    [JsonProperty("id")]
    public int id { get; set; }

    /// <summary>
    /// 模板编码
    /// </summary>
    [JsonProperty("templateCode")]
    public int templateCode { get; set; }

    /// <summary>
    /// 模板名称
    /// </summary>
    [JsonProperty("templateName")]
    public string templateName { get; set; }

    /// <summary>
    /// 模板图标URL
    /// </summary>
    [JsonProperty("templateIcon")]
    public string templateIcon { get; set; }

    /// <summary>
    /// 模板描述
    /// </summary>
    [JsonProperty("templateDesc")]
    public string templateDesc { get; set; }

    /// <summary>
    /// 模板详情图标URL
    /// </summary>
    [JsonProperty("templateDetailIcon")]
    public string templateDetailIcon { get; set; }

    /// <summary>
    /// 模板标签
    /// </summary>
    [JsonProperty("templateTag")]
    public string templateTag { get; set; }

    /// <summary>
    /// 模板提示
    /// </summary>
    [JsonProperty("templateTip")]
    public string templateTip { get; set; }

    /// <summary>
    /// 角色阵营
    /// </summary>
    [JsonProperty("roleCamp")]
    public int roleCamp { get; set; }

    /// <summary>
    /// 所需玩家数量
    /// </summary>
    [JsonProperty("templatePlayers")]
    public int templatePlayers { get; set; }

    /// <summary>
    /// 模板角色列表
    /// </summary>
    [JsonProperty("templateRoles")]
    public List<TutorialTemplateRole> templateRoles { get; set; }

    /// <summary>
    /// 标签列表
    /// </summary>
    public List<string> tagLst { get; set; }

    /// <summary>
    /// 技能列表
    /// </summary>
    public List<TutorialSkillInfo> skillLst { get; set; }

    /// <summary>
    /// Newtonsoft.Json calls this parameterless constructor before setting properties. tagLst and
    /// skillLst have no JsonProperty, so they bind to keys named after the members themselves. No
    /// list is initialised, so templateRoles, tagLst and skillLst stay null, not empty, when the
    /// reply leaves them out.
    /// </summary>
    public WkTutorialGetTemplateByIdDetail() {
    }
}
