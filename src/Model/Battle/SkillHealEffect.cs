/*
 * Values of a heal entry: healNumbers as written and healPercent divided by 10000.
 */
namespace Battle
{
    /// <summary>
    /// 技能治疗效果
    /// </summary>
    public class SkillHealEffect : SkillEffect
    {
        public float healPercent;
        public float healNumbers;
        public override int type
        {
            get
            {
                return SkillEffectType.HEAL;
            }
        }
    }
}
