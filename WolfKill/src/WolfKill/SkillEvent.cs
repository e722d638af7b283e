using System.Collections.Generic;
using Common.Config;

namespace WolfKill
{
    /// <summary>
    /// A timed visual event built from one config row. EventParam stays null when the row has no
    /// part array for the chosen sex and costume.
    /// </summary>
    public class SkillEvent
    {
        /// <summary>
        /// 表现时间
        /// </summary>
        public float EventTime;
        /// <summary>
        /// 奇葩的枚举类型
        /// </summary>
        public int EventType;
        /// <summary>
        /// 表现参数 数组里面放这个confid 资源路径的索引
        /// </summary>
        public List<ConfAvatarParts> EventParam;
    }
}
