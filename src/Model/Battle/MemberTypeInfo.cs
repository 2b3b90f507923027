/*
 * Pairs a battle member's base hero data with a member type; the base class reports NONE, and the
 * hero, monster and summon subclasses override it.
 */
namespace Battle
{
    public class MemberTypeInfo : IMemberTypeInfo
    {
        private BaseHeroInfo _baseInfo;

        public MemberTypeInfo(BaseHeroInfo baseInfo)
        {
            _baseInfo = baseInfo;
        }

        public BaseHeroInfo baseInfo
        {
            get
            {
                return _baseInfo;
            }
        }

        public virtual BattleMemberType type
        {
            get
            {
                return BattleMemberType.NONE;
            }
        }
    }
}
