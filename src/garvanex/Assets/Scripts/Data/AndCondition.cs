/*
 * All-of node; negating it gives an Or of each negated child, so !(a & b) becomes !a | !b.
 */
using System;

namespace Battle
{
	public class AndCondition : CombineCondition
	{
		public AndCondition( AICondition[] conditions ) : base( conditions )
		{

		}

		public static OrCondition operator !( AndCondition condition )
		{
			return new OrCondition( Array.ConvertAll<AICondition , AICondition>( condition.conditions , c=>{ return !c;} ) );
		}
	}
}
