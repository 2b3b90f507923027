/*
 * UI aliases that map injured and treat to the damage and heal skill effect types.
 */
using Battle;

public class DamageType
{
    public const int INJURED = SkillEffectType.DAMAGE;
    public const int TREAT = SkillEffectType.HEAL;
}
