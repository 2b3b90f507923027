/*
 * A walking AI handler with walk subtype FOLLOW_TARGET; its handler type stays WALK like every
 * walk handler.
 */
namespace Battle
{
	public class FollowTargetHandler : WalkAIHandler
	{
		public FollowTargetHandler()
		{
		}
		
		public override WalkAIHandlerType walkType
		{
			get
			{
				return WalkAIHandlerType.FOLLOW_TARGET;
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
