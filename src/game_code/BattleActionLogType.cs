/*
 * Integer codes tagging battle action log entries as skill or buff.
 */
namespace Battle
{
    public class BattleActionLogType
    {
        public const int SKILL = 1;

        public const int BUFF = 2;
    }
}
