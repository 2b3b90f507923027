/*
 * Any-of node; negating it gives an And of each negated child, so !(a | b) becomes !a & !b.
 */
using System;

namespace Battle
{
	public class OrCondition : CombineCondition
	{
		public OrCondition( AICondition[] conditions ) : base( conditions )
		{

		}


		public static AndCondition operator !( OrCondition condition )
		{
			return new AndCondition( Array.ConvertAll<AICondition , AICondition>( condition.conditions , c=>{ return !c;} ) );
		}
	}
}
