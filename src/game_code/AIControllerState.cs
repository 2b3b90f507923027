/*
 * Integer codes for the AI controller's init, acting and pause states.
 */
namespace Battle
{
    public class AIControllerState
    {
        public const int INIT = 1;

        public const int ACTING = 2;

        public const int PAUSE = 3;
    }
}
