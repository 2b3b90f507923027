/*
 * A character step with detail type 2 that overrides immediately to true, unlike the default.
 */
using System.Collections.Generic;

namespace Battle
{
	public class DeadActionInfo : CharacterActionInfo
	{
		public DeadActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public DeadActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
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
				return 2;
			}
		}
	}
}
