/*
 * Integer codes for what triggers a skill's extra effect, from active skill to combo VT.
 */
namespace Battle
{
    public class SkillExtraEffectTriggerType
    {
        public const int ACTIVE_SKILL = 1;

        public const int KILL_TARGET = 2;

        public const int COMBO_BUFF = 3;

        public const int COMBO_VT = 4;
    }
}
