/*
 * Tags a member built from hero data as BattleMemberType.HERO, keeping the hero info as its base
 * info.
 */
namespace Battle
{
    public class HeroTypeInfo : MemberTypeInfo
    {
        public HeroTypeInfo(HeroInfo heroInfo) : base(heroInfo)
        {
        }

        public override BattleMemberType type
        {
            get
            {
                return BattleMemberType.HERO;
            }
        }
    }
}
