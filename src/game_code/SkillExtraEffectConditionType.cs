/*
 * Integer codes for extra effect conditions: target life lower, target killed or target buff.
 */
namespace Battle
{
    public class SkillExtraEffectConditionType
    {
        public const int TARGET_LIFE_LOWER = 1;

        public const int CAUSE_TARGET_DEAD = 2;

        public const int TARGET_BUFF = 3;
    }
}
