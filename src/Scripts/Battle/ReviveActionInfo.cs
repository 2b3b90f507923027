/*
 * A character step with detail type 5 that overrides immediately to true, unlike the default.
 */
using System.Collections.Generic;

namespace Battle
{
	public class ReviveActionInfo : CharacterActionInfo
	{
		public ReviveActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public ReviveActionInfo(ActionCallBackInfo callBackInfo)
			: base(callBackInfo)
		{
		}
		
		public override bool immediately
		{
			get
			{
				return true;
			}
		}
		
		public override int detailType
		{
			get
			{
				return 5;
			}
		}
	}
}
