/*
 * A character step carrying hit and effect lists for a member being struck; it reports detail type
 * 4 and overrides immediately to true.
 */
using System.Collections.Generic;

namespace Battle
{
	public class BeHitActionInfo : CharacterActionInfo
	{
		public List<IHitInfo> hitInfos;
		public List<IEffectInfo> effectInfos;
		
		public BeHitActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public BeHitActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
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
				return 4;
			}
		}
	}
}
