using UnityEngine;
namespace WolfKill
{
    /// <summary>
    /// Entries are stored only when isShow is true, so a missing entry means no dot.
    /// </summary>
    public class RedPointInfo
    {
        public ERoomRedPoint type; 
        public bool isShow;      // 单个红点开关    也可理解为功能是否开启；  功能未开启  没有动画 没有红点
    }
}
