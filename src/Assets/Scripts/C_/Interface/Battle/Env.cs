/*
 * Holds the build mode constants and the current mode, which is RELEASE by default.
 */
namespace Battle
{
    public class Env
    {
        public const int DEBUG = 0;
        public const int RELEASE = 1;
        public const int EDITOR = 2;

        public static int type = RELEASE;
    }
}
