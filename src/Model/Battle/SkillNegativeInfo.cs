/*
 * Log entry noting that a caster's skill produced a given effect; it carries only the caster,
 * skill and effect and reports LogType.NEGATIVE.
 */
namespace Battle
{
    public class SkillNegativeInfo : SkillLogInfo, INegativeInfo
    {
        private SkillEffect _skillEffect;

        public SkillNegativeInfo(MemberInfo caster, ISkillInfo skillInfo, SkillEffect skillEffect) : base(caster, skillInfo)
        {
            _skillEffect = skillEffect;
        }

        public SkillEffect skillEffect
        {
            get
            {
                return _skillEffect;
            }
        }

        public override LogType logType
        {
            get
            {
                return LogType.NEGATIVE;
            }
        }
    }
}
