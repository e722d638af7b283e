/*
 * Carries one trigger type and its parameter for matching against skill event rows.
 */
namespace WolfKill
{
    public class SkillTriggerData
    {
        public ESkillTriggerType SkillTriggerType;
        /// <summary>
        /// 表现效果参数
        /// </summary>
        public int Param;
    }
}
