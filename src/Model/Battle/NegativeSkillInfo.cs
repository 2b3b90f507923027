/*
 * Skill info built only from a descriptor, adding nothing beyond SkillInfo.
 */
namespace Battle {
    public class NegativeSkillInfo : SkillInfo, INegativeSkillInfo {
        public NegativeSkillInfo(SkillDescript descript) : base(descript) { }
    }
}
