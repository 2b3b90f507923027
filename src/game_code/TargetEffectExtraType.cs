/*
 * Bit flags for extra target effect outcomes, so several can combine; for example, CRITICLE | DEAD
 * = 9.
 */
namespace Battle
{
    public class TargetEffectExtraType
    {
        public const int CRITICLE = 1;

        public const int MISS = 1 << 1; //2

        public const int IMMUNE = 1 << 2; //4

        public const int DEAD = 1 << 3; //8

        public const int INCREASE_DAMAGE = 1 << 4; //16

        public const int REDUCE_DAMAGE = 1 << 5; //32

        public const int REVIVE = 1 << 6; //64

    }
}
