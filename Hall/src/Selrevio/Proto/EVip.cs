/*
 * VIP tiers ranked by implicit values, from Civilian at 0 to AboveSupreme at 13. Each tier carries
 * a Chinese display name in a DescriptionAttribute, which has to be read by reflection because
 * ToString returns the member name.
 */
using System.ComponentModel;

namespace Selrevio.Proto
{
    public enum EVip
    {
        [Description("平民")]
        Civilian,

        [Description("骑士")]
        Knight,

        [Description("男爵")]
        Baron,

        [Description("子爵")]
        Viscount,

        [Description("伯爵")]
        Count,

        [Description("侯爵")]
        Marquess,

        [Description("公爵")]
        Duke,

        [Description("亲王")]
        Prince,

        [Description("国王")]
        King,

        [Description("皇帝")]
        Emperor,

        [Description("玉帝")]
        JadeEmperor,

        [Description("天帝")]
        HeavenlyEmperor,

        [Description("至尊")]
        Supreme,

        [Description("尊上")]
        AboveSupreme,
    }
}
