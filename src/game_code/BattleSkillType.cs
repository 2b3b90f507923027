/*
 * Integer codes for skill slots: attack 0, burst 1, common skills 2 to 4.
 */
namespace Battle
{
    public class BattleSkillType
    {
        public const int ATTACK = 0;

        public const int BURST = 1;

        public const int COMMON2 = 2;

        public const int COMMON3 = 3;

        public const int COMMON4 = 4;
    }
}
