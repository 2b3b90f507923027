/*
 * Leaf that compares a long member value, such as hp, with value under the mode; negation builds a
 * new condition with the mode swapped by AIConditionMode.Not.
 */
namespace Battle
{
	public class LongAICondition : AICondition
	{
		private long _value;
		
		public LongAICondition( AIConditionType type , int mode , long value ) : base ( type , mode )
		{
			_value = value;
		}
		
		public long value {
			get {
				return _value;
			}
			set {
				_value = value;
			}
		}
		
		public static LongAICondition operator !( LongAICondition condition )
		{
			return new LongAICondition( condition.type , AIConditionMode.Not( condition.mode ) , condition.value );
		}
	}
}
