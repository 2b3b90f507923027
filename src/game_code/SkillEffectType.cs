/*
 * Integer codes for skill effect kinds, plus a second class that gives four of these codes new
 * names for passive skill use.
 */
namespace Battle
{
    public class SkillEffectType
    {
        public const int NONE = 0; //什么都不做

        public const int DAMAGE = 1; //伤害

        public const int HEAL = 2; //治疗

        public const int BUFF = 3; //施加BuffMgr

        public const int CONDITION = 4; //触发后续技能

        public const int SUMMON = 5; //召唤

        public const int REVIVE = 6; //主动复活单位

        public const int CHANGE_ATTRIBUTE = 7; //改变战绩中的属性的值

        public const int FURY = 8; //改变怒气值

        public const int REVIVE_PASSIVE = 9; //被动复活单位

        public const int EXTRA_EFFECT = 10; //额外效果

        public const int MULTI_CAST = 11; //多段式

        public const int DRAINS = 12;//吸取魔力
    }

    // 被动技能登记到MemberNegativeInfo的效果(MemberInfo.SkillChangeHandler), 各指向NegativeController处理的一种效果
    public class SKILL_EFFECT_TYPE
    {
        /// <summary>
        /// Each value reuses a SkillEffectType code, so ENEMY_COUNTERMEASURE equals 7 and a switch
        /// case on SkillEffectType.CHANGE_ATTRIBUTE also matches it.
        /// </summary>
        public const int ENEMY_COUNTERMEASURE = SkillEffectType.CHANGE_ATTRIBUTE; //对其他方(英雄)/全部(非英雄)的属性改变

        public const int TARGETS_COUNTERMEASURE = SkillEffectType.BUFF; //对所有目标施加Buff

        public const int SELF_COUNTERMEASURE = SkillEffectType.CONDITION; //自身条件触发(SkillConditionEffect)

        /// <summary>
        /// ENTER_ENCHANT is 9, the same code as REVIVE_PASSIVE.
        /// </summary>
        public const int ENTER_ENCHANT = SkillEffectType.REVIVE_PASSIVE; //被动复活标记, 死亡时保留
    }
}
