/*
 * Integer codes for init, acting, pause and stop states.
 */
namespace Battle
{
    public class RadioState
    {
        public const int INIT = 0;

        public const int ACTING = 1;

        public const int PAUSE = 2;

        public const int STOP = 3;
    }
}
