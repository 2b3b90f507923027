/*
 * A character step with detail type 0 that overrides looping to true, unlike the default.
 */
using System.Collections.Generic;

namespace Battle
{
	public class IdleActionInfo : CharacterActionInfo
	{
		public IdleActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public IdleActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		
		public override int detailType
		{
			get
			{
				return 0;
			}
		}
		
		public override bool looping
		{
			get
			{
				return true;
			}
		}
	}
}
