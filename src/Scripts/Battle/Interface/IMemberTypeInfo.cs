/*
 * Exposes a battle member's base hero data together with its member type.
 */
namespace Battle
{
    public interface IMemberTypeInfo
    {
        BaseHeroInfo baseInfo { get; }
        BattleMemberType type { get; }
    }
}
