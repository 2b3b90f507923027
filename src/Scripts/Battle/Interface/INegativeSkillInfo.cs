/*
 * Marker interface that extends ISkillInfo and adds no members of its own.
 */
namespace Battle
{
    public interface INegativeSkillInfo : ISkillInfo
    {
    }
}
