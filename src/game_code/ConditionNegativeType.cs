/*
 * Integer codes for negative condition kinds, from being hit to enemy common skills.
 */
namespace Battle
{
    public class ConditionNegativeType
    {
        public const int BE_HIT = 1;

        public const int LIFE_LOWER = 2;

        public const int SELF_DEAD = 3;

        public const int HERO_DEAD = 4;

        public const int ENEMY_COMMON_SKILL = 5;
    }
}
