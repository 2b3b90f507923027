/*
 * Integer codes for battle results: none -1, lose 0, win 1.
 */
namespace Battle
{
    public class BattleResultType
    {
        public const int NONE = -1;

        public const int LOSE = 0;

        public const int WIN = 1;
    }
}
