/*
 * An AI handler with no data of its own that reports the FOLLOW_MASTER type.
 */
namespace Battle
{
	public class FollowMasterHandler : AIHandler
	{
		public FollowMasterHandler()
		{
		}
		
		public override AIHandlerType type
		{
			get
			{
				return AIHandlerType.FOLLOW_MASTER;
			}
		}
	}
}
