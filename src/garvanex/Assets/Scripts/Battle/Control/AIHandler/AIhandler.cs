/*
 * Base handler whose type is NONE; subclasses override type, which TriggerAI switches on.
 */
namespace Battle
{
	public class AIHandler
	{
		public AIHandler ()
		{
		}

		public virtual AIHandlerType type {
			get {
				return AIHandlerType.NONE;
			}
		}
	}
}
