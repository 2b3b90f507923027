/*
 * Skill type constants: two reuse BattleSkillType values, and DODGE is a fixed -1.
 */
namespace Battle
{
    public class SkillType
    {
        public const int NORMAL = BattleSkillType.ATTACK; //普攻

        public const int ACTIVE = BattleSkillType.BURST; //主动技能

        public const int DODGE = -1; //闪避（数据中没有此类技能）
    }
}
