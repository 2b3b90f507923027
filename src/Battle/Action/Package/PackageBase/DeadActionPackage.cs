/*
 * Package for a member's death. Its merge rule lets only type 5 packages in as extras and answers
 * every other type with StillWith.
 */
namespace Battle
{
	public class DeadActionPackage : ActionPackage
	{
		public override int type
		{
			get
			{
				return 2;
			}
		}
		public DeadActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo)
		{
			this._currentInfo = (this._actionInfo = actionInfo);
		}
		/// <summary>
		/// Without a given action, this uses a countdown of about 2.1 billion seconds, with a
		/// callback holding a delegate that clears the member's lifeCycle.
		/// </summary>
		public DeadActionPackage(MemberInfo memberInfo) : base(memberInfo)
		{
			DelegateActionInfo delegateActionInfo = new DelegateActionInfo();
			delegateActionInfo.func = delegate
			{
				this._memberInfo.lifeCycle = false;
			};
			ActionCallBackInfo callBackInfo = new ActionCallBackInfo(3, null);
			callBackInfo.ConfigCallBack(2, delegateActionInfo);
			TimeCountActionInfo timeCountActionInfo = new TimeCountActionInfo(callBackInfo);
			timeCountActionInfo.total = 2.14748365E+09f;
			this._currentInfo = (this._actionInfo = timeCountActionInfo);
		}
		public override ActionPackage Merge(ActionPackage actionPackage)
		{
			ActionPackage result = null;
			int type = actionPackage.type;
			if (type == 5)
			{
				result = base.ExtraWith(actionPackage, true);
			}
			else
			{
				result = base.StillWith(actionPackage);
			}
			return result;
		}
	}
}
