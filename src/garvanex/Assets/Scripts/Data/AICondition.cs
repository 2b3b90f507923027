/*
 * Base condition holding a type and a comparison mode, with operators that build condition trees:
 * & and | wrap two conditions in an And or Or node, and ! negates. Chaining nests, so a & b & c
 * becomes an And of an And and c.
 */
using System;

namespace Battle
{

	public class AICondition : IAICondition
	{
		private AIConditionType _type;
		private int _mode;

		public AICondition ()
		{

		}

		public AICondition( AIConditionType type , int mode )
		{
			_type = type;
			_mode = mode;
		}

		public virtual AIConditionType type {
			get {
				return _type;
			}
			set {
				_type = value;
			}
		}

		public virtual int mode {
			get {
				return _mode;
			}
			set {
				_mode = value;
			}
		}

		public static AndCondition operator &( AICondition condition1 , AICondition condition2 )
		{
			return new AndCondition( new AICondition[]{condition1 , condition2} );
		}
		
		public static OrCondition operator |( AICondition condition1 , AICondition condition2 )
		{
			return new OrCondition( new AICondition[]{condition1 , condition2} );
		}

		/// <summary>
		/// Picks the subclass operator by exact runtime type, so leaves get the opposite mode and
		/// And or Or nodes are rewritten; a plain AICondition is returned unchanged, not negated.
		/// </summary>
		public static AICondition operator !( AICondition condition )
		{
			Type type = condition.GetType();
			if( type == typeof( BoolAICondition ) )
			{
				return !( condition as BoolAICondition );
			}
			else if( type == typeof( IntAICondition ) )
			{
				return !( condition as IntAICondition );
			}
			else if( type == typeof( LongAICondition ) )
			{
				return !( condition as LongAICondition );
			}
			else if( type == typeof( FloatAICondition ) )
			{
				return !( condition as FloatAICondition );
			}
			else if( type == typeof( AndCondition ) )
			{
				return !( condition as AndCondition );
			}
			else if( type == typeof( OrCondition ) )
			{
				return !( condition as OrCondition );
			}

			return condition;
		}
	}
}
