/*
 * Leaf that compares a bool member state with value under the mode; negation returns a new
 * condition with the same type and value and a mode swapped by AIConditionMode.Not.
 */
namespace Battle
{
	public class BoolAICondition : AICondition
	{
		private bool _value;

		public BoolAICondition( AIConditionType type , int mode , bool value ) : base ( type , mode )
		{
			_value = value;
		}

		public bool value {
			get {
				return _value;
			}
			set {
				_value = value;
			}
		}

		public static BoolAICondition operator !( BoolAICondition condition )
		{
			return new BoolAICondition( condition.type , AIConditionMode.Not( condition.mode ) , condition.value );
		}
	}
}
