/*
 * Leaf that compares an int value, such as side or environment type, with value under the mode;
 * negation builds a new condition with the mode swapped by AIConditionMode.Not.
 */
namespace Battle
{
	public class IntAICondition : AICondition
	{
		private int _value;
		
		public IntAICondition( AIConditionType type , int mode , int value ) : base ( type , mode )
		{
			_value = value;
		}
		
		public int value {
			get {
				return _value;
			}
			set {
				_value = value;
			}
		}
		
		public static IntAICondition operator !( IntAICondition condition )
		{
			return new IntAICondition( condition.type , AIConditionMode.Not( condition.mode ) , condition.value );
		}
	}
}
