/*
 * A create action that carries a target list from dependency 1, alongside the caster injected by
 * CreateActionInfo, and exposes that list read-only.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class CreateActionForEachTargetInfo : CreateActionInfo
	{
		[DynamicDepend(1, null)]
		private List<MemberInfo> _targets;
		public override int detailType
		{
			get
			{
				return 1;
			}
		}
		public List<MemberInfo> targets
		{
			get
			{
				return this._targets;
			}
		}
		public CreateActionForEachTargetInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public CreateActionForEachTargetInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
	}
}
