/*
 * Leaf that compares a float member value, such as fury, with value under the mode; negation
 * builds a new condition with the mode swapped by AIConditionMode.Not.
 */
namespace Battle
{
	public class FloatAICondition : AICondition
	{
		private float _value;
		
		public FloatAICondition( AIConditionType type , int mode , float value ) : base ( type , mode )
		{
			_value = value;
		}
		
		public float value {
			get {
				return _value;
			}
			set {
				_value = value;
			}
		}
		
		public static FloatAICondition operator !( FloatAICondition condition )
		{
			return new FloatAICondition( condition.type , AIConditionMode.Not( condition.mode ) , condition.value );
		}
	}
}
