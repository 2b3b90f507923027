/*
 * A character step with detail type 3 that keeps the default immediately and looping values.
 */
using System.Collections.Generic;

namespace Battle
{
	public class WinActionInfo : CharacterActionInfo
	{
		public WinActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public WinActionInfo(ActionCallBackInfo callBackInfo)
			: base(callBackInfo)
		{
		}
		
		public override int detailType
		{
			get
			{
				return 3;
			}
		}
	}
}
