/*
 * Base for walking AI handlers: the handler type is WALK, and walkType is NONE unless a subclass
 * overrides it.
 */
namespace Battle
{
	public class WalkAIHandler : AIHandler
	{
		public WalkAIHandler()
		{
		}
		
		public virtual WalkAIHandlerType walkType
		{
			get
			{
				return WalkAIHandlerType.NONE;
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
