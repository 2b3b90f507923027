/*
 * Pairs an event type with an extra condition that is checked each time the event fires;
 * AIController wires only EVENT_BE_HIT, and a null extra never passes.
 */
using Interface.Base;

namespace Battle
{
	public class EventCondition
	{
		private AIConditionType _type;
		private AICondition _extra;

		public EventCondition ()
		{

		}

		public EventCondition( AIConditionType type )
		{
			_type = type;
		}

		public EventCondition( AIConditionType type , AICondition extra )
		{
			_type = type;
			_extra = extra;
		}

		public AIConditionType type {
			get {
				return _type;
			}
			set {
				_type = value;
			}
		}

		public AICondition extra {
			get {
				return _extra;
			}
			set {
				_extra = value;
			}
		}
	}
}
