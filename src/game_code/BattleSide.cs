/*
 * Side codes; GetOtherSide returns 3 - side, so 1 and 2 swap and ALL (0) gives 3.
 */
namespace Battle
{
    public class BattleSide
    {
        public const int ALL = 0;

        public const int TEAM1 = 1;

        public const int TEAM2 = 2;

        public static int GetOtherSide(int side)
        {
            return 3 - side;
        }
    }
}
