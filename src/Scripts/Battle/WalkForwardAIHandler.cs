/*
 * A walking AI handler with walk subtype WALK_FORWARD; its handler type stays WALK.
 */
namespace Battle
{
	public class WalkForwardAIHandler : WalkAIHandler
	{
		public WalkForwardAIHandler()
		{
		}
		
		public override WalkAIHandlerType walkType
		{
			get
			{
				return WalkAIHandlerType.WALK_FORWARD;
			}
		}
		
		public override AIHandlerType type
		{
			get
			{
				return AIHandlerType.WALK;
			}
		}
	}
}
