/*
 * Integer codes for an action package's init, acting and over states.
 */
namespace Battle
{
    public class ActionPackageState
    {
        public const int INIT = 1;

        public const int ACTING = 2;

        public const int OVER = 3;
    }
}
