/*
 * Names the event types raised on a member's negative info when an entry is added or removed;
 * NegativeController turns them into running passives.
 */
using Interface.Base;

namespace Battle
{
    public class MemberNegativeEvent : CustomEvent
    {
        public const string ADD_NEGATIVE = "add_negative";
        public const string DEL_NEGATIVE = "del_negative";

        public MemberNegativeEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
