/*
 * Names the event types for adding and removing a buff; each event can carry an optional data
 * payload.
 */
using Interface.Base;

namespace Battle
{
    public class MemberBuffEvent : CustomEvent
    {
        public const string ADD_BUFF = "add_buff";
        public const string DEL_BUFF = "del_buff";

        public MemberBuffEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
