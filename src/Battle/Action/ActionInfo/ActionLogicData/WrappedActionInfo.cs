/*
 * Base for chain steps that expand into other actions; subclasses override GetExpandAction, whose
 * default returns null.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class WrappedActionInfo : ActionInfo
	{
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public WrappedActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public WrappedActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public virtual ActionInfo GetExpandAction()
		{
			return null;
		}
	}
}
