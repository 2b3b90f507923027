/*
 * Marks a member built from monster data as BattleMemberType.MONSTER, storing the monster info as
 * its base info.
 */
namespace Battle
{
    public class MonsterTypeInfo : MemberTypeInfo
    {
        public MonsterTypeInfo(MonsterInfo monsterInfo) : base(monsterInfo)
        {
        }

        public override BattleMemberType type
        {
            get
            {
                return BattleMemberType.MONSTER;
            }
        }
    }
}
