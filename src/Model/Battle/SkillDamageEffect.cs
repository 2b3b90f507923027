/*
 * Damage entry values; damageFomula is 0 when the entry omits it, and damagePercent is already
 * divided by 10000.
 */
namespace Battle
{
    public class SkillDamageEffect : SkillEffect
    {
        public int damageFomula;
        public float damagePercent;
        public float damageNumbers;
        public float attackNumbers;

        public override int type
        {
            get
            {
                return SkillEffectType.DAMAGE;
            }
        }
    }
}
