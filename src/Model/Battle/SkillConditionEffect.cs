/*
 * Parsed condition entry: the condition and the trigger each keep their leading type as an int and
 * their remaining fields unparsed as raw lists.
 */
using System.Collections.Generic;

namespace Battle
{
    public class SkillConditionEffect : SkillEffect
    {
        public int conditionType;
        public List<object> conditionRaw;
        public int triggerType;
        public List<object> triggerRaw;
        public override int type
        {
            get
            {
                return SkillEffectType.CONDITION;
            }
        }
    }
}
