/*
 * An AI handler with no data of its own that reports the ALL_READY_DELAY type.
 */
namespace Battle
{
	public class AlllReadyDelayHandler : AIHandler
	{
		public AlllReadyDelayHandler()
		{
		}
		
		public override AIHandlerType type
		{
			get
			{
				return AIHandlerType.ALL_READY_DELAY;
			}
		}
	}
}
