/*
 * Names the event types for adding and removing members; the value of DEL_MEMBER is spelled
 * del_memeber, and listeners must match that exactly.
 */
using Interface.Base;

namespace Battle
{
    public class MemberManagerEvent : CustomEvent
    {
        public const string ADD_MEMBER = "add_member";
        public const string DEL_MEMBER = "del_memeber";

        public MemberManagerEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
