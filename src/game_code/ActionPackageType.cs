/*
 * Integer codes for action package kinds: basic kinds 1 to 5, ATSK 100, BURST 101, KILL 10000.
 */
namespace Battle
{
    public class ActionPackageType
    {
        public const int DEFAULT = -1;

        public const int WALK = 1;

        public const int DEAD = 2;

        public const int WIN = 3;

        public const int BE_HIT = 4;

        public const int MOVE = 5;

        public const int ATSK = 100;

        public const int BURST = 101;

        public const int KILL = 10000;
    }
}
