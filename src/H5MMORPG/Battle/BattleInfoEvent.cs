/*
 * Names the event types raised on the battle-wide shared info object; passive effects in this
 * battle code listen there for member life changes and for teammates casting skills.
 */
using Interface.Base;

namespace Battle
{
    public class BattleInfoEvent : CustomEvent
    {
        /// <summary>
        /// 标记位置已经全部准备完毕
        /// </summary>
        public const string ALL_READY_CHANGE = "all_ready_change";

        /// <summary>
        /// 成员数量 状态等改变
        /// </summary>
        public const string MEMBER_LIFE_CHANGE = "member_life_change";
        /// <summary>
        /// 队友施放技能
        /// </summary>
        public const string MEMBER_CAST_SKILL = "member_cast_skill";

        public BattleInfoEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
