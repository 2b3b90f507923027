/*
 * Victory package whose only action is a delegate that clears the member's lifeCycle; it keeps the
 * base merge rule.
 */
namespace Battle
{
	public class WinActionPackage : ActionPackage
	{
		public override int type
		{
			get
			{
				return 3;
			}
		}
		public WinActionPackage(MemberInfo memberInfo) : base(memberInfo)
		{
			DelegateActionInfo delegateActionInfo = new DelegateActionInfo();
			delegateActionInfo.func = delegate
			{
				memberInfo.lifeCycle = false;
			};
			this._currentInfo = (this._actionInfo = delegateActionInfo);
		}
	}
}
