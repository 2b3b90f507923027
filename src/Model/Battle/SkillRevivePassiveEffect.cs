/*
 * Holds a percent and a flat number for a revive effect, reporting type REVIVE_PASSIVE.
 */
namespace Battle
{
    public class SkillRevivePassiveEffect : SkillEffect
    {
        public float revivePercent;
        public float reviveNumbers;

        public override int type
        {
            get
            {
                return SkillEffectType.REVIVE_PASSIVE;
            }
        }
    }
}
