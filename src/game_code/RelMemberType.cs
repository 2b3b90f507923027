/*
 * Integer codes for relative member kinds, from none through forward, normal, caster-to-target and
 * global.
 */
namespace Battle
{
    public class RelMemberType
    {
        public const int NONE = 0;

        public const int FORWARD = 1;

        public const int NORMAL = 2;

        public const int CASTER_TO_TARGET = 3;

        public const int GLOBAL = 4;
    }
}
