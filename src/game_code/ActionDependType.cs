/*
 * Bit-flag codes for what an action depends on, each a distinct power of two.
 */
namespace Battle
{
    public class ActionDependType
    {
        public const int NONE = 0;

        public const int CASTER = 1;

        public const int TARGET = 2;

        public const int SKILL = 4;

        public const int HIT = 8;

        public const int BUFF = 16;

        public const int FURY = 32;

        public const int SUMMON = 64;

        public const int BLUE_CENTER = 128;

        public const int RED_CENTER = 256;

        public const int ALL_CENTER = 512;

        public const int FLY_OVER = 1024;

        /// <summary>
        /// True only for exactly CASTER or TARGET; a combined flag such as CASTER | TARGET (3)
        /// returns false.
        /// </summary>
        public static bool IsRoleDepend(int type)
        {
            return type == CASTER || type == TARGET;
        }
    }
}
