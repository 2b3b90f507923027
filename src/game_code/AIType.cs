/*
 * Integer codes for AI behaviour kinds, with NONE as -1.
 */
namespace Battle
{
    public class AIType
    {
        public const int NONE = -1;

        public const int NORMAL = 0;

        public const int STILL = 1;

        public const int FOLLOW_MASTER = 2;
    }
}
