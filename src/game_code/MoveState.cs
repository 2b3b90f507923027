/*
 * Integer codes for movement state: init, still or moving.
 */
namespace Battle
{
    public class MoveState
    {
        public const int INIT = 0;

        public const int STILL = 1;

        public const int MOVING = 2;
    }
}
