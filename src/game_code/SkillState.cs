/*
 * Skill states are numbered from 1, so the default value 0 matches no member.
 */
namespace Battle
{
    public enum SkillState
    {
        CD = 1,
        OK = 2,
        CASTING = 3,
    }
}
