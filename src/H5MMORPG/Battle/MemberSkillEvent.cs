/*
 * Names the event types for adding and removing a skill; each event can carry an optional data
 * payload.
 */
using Interface.Base;

namespace Battle
{
    public class MemberSkillEvent : CustomEvent
    {
        public const string ADD_SKILL = "add_skill";
        public const string DEL_SKILL = "del_skill";

        public MemberSkillEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
