/*
 * Base for one running AI: Update and Merge do nothing, and frameUpdate false means AIController
 * updates it only once per sensitivity interval, with accumulated time.
 */
namespace Battle
{
	public class MemberAI : Radio , IMemberAI
	{
		protected MemberInfo _memberInfo;
		protected int _priority;
		

		public MemberAI ( MemberInfo memberInfo )
		{
			_memberInfo = memberInfo;
		}

		public override void Update (int count , float deltaTime)
		{
			
		}
		
		public virtual AIHandlerType type {
			get {
				return AIHandlerType.NONE;
			}
		}

		public virtual bool frameUpdate {
			get {
				return false;
			}
		}

		public virtual void Merge ( MemberAI ai )
		{
			
		}
	}
}
