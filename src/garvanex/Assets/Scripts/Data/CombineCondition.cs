/*
 * Holds the child conditions for And and Or; the constructor is protected, so only those
 * subclasses create it.
 */
namespace Battle
{
	public class CombineCondition : AICondition
	{
		private AICondition[] _conditions;

		protected CombineCondition( AICondition[] conditions )
		{
			_conditions = conditions;
		}

		public AICondition[] conditions {
			get {
				return _conditions;
			}
			set {
				_conditions = value;
			}
		}
	}
}
