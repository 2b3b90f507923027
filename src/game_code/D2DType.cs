/*
 * Direction bit flags; diagonals OR two flags, so UP_LEFT is 1 | 4 = 5 and DOWN_RIGHT is 2 | 8 =
 * 10.
 */
namespace Battle
{
    public class D2DType
    {
        public const int UP = 1;

        public const int DOWN = 2;

        public const int LEFT = 4;

        public const int RIGHT = 8;

        public const int UP_LEFT = UP | LEFT;

        public const int UP_RIGHT = UP | RIGHT;

        public const int DOWN_LEFT = DOWN | LEFT;

        public const int DOWN_RIGHT = DOWN | RIGHT;
    }
}
