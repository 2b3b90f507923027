/*
 * On every tick it places the member at its master's position plus masterOffset; it never stops
 * itself, so it runs until the controller drops it.
 */
namespace Battle
{
	public class FollowMasterAI : MemberAI
	{
		public FollowMasterAI ( MemberInfo memberInfo ) : base (memberInfo)
		{

		}

		public override void Update (int count, float deltaTime)
		{
			_memberInfo.position = _memberInfo.master.position + _memberInfo.masterOffset;
		}

		public override bool frameUpdate {
			get {
				return true;
			}
		}

		public override AIHandlerType type {
			get {
				return AIHandlerType.FOLLOW_MASTER;
			}
		}
	}
}
