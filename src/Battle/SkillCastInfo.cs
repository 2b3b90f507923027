/*
 * Log entry for a skill being cast; it adds only the CAST log type to the caster and skill held by
 * SkillLogInfo.
 */
namespace Battle
{
    public class SkillCastInfo : SkillLogInfo
    {
        public SkillCastInfo(MemberInfo caster, IActiveSkillInfo skillInfo)
            : base(caster, skillInfo)
        {
        }


        public override LogType logType
        {
            get { return LogType.CAST; }
        }
    }
}
