/*
 * An AI handler with no data of its own that reports the SUMMON_TICK type.
 */
namespace Battle
{
	public class SummonTickHandler : AIHandler
	{
		public SummonTickHandler()
		{
		}
		
		public override AIHandlerType type
		{
			get
			{
				return AIHandlerType.SUMMON_TICK;
			}
		}
	}
}
