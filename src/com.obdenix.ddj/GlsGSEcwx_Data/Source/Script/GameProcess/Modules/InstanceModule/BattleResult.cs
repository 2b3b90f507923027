/*
 * Two-value battle outcome; the default value 0 is LOSE.
 */
namespace InstanceModule.Helper
{
    public enum BattleResult
    {
        LOSE = 0,
        WIN = 1,
    }
}
