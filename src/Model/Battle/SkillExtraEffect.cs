/*
 * Uses the same condition and trigger layout as SkillConditionEffect but is filled from an
 * extra_effect entry: each type is an int taken from the first field, with the rest kept unparsed.
 */
using System.Collections.Generic;
namespace Battle
{
    /// <summary>
    /// 技能额外效果是指，满足以下条件的一般性、不带有特殊结果的总称
    /// 技能效果没法穷举——游戏不像法术类游戏那样，效果固定，而是需求多搭配策划可以随便实现。
    /// 未来会出现很多其他类型的技能效果，但不会修改。所以加一个避免修改类型。
    /// </summary>
    public class SkillExtraEffect : SkillEffect
    {

        public int conditionType;
        public List<object> conditionRaw;
        public int triggerType;
        public List<object> triggerRaw;
        public override int type
        {
            get
            {
                return SkillEffectType.EXTRA_EFFECT;
            }
        }
    }
}
