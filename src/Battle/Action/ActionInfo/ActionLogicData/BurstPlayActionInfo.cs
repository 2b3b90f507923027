/*
 * Expands a burst-play step for the member under dependency 1. A hero gets a play action followed
 * by a scale back to originScale, while any other member type gets only the scale. In both cases
 * the head of the chain is given this action's dynamic info and returned.
 */
using System.Collections.Generic;
namespace Battle
{
	public class BurstPlayActionInfo : WrappedActionInfo
	{
		public override int detailType
		{
			get
			{
				return 19;
			}
		}
		public BurstPlayActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public BurstPlayActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public override ActionInfo GetExpandAction()
		{
			MemberInfo memberInfo = this._dynamicInfo.FindDepend(new ActionDependInfo(1)) as MemberInfo;
			ActionInfo result;
			if (memberInfo.typeInfo.type == BattleMemberType.HERO)
			{
				ActionCallBackInfo callBackInfo = new ActionCallBackInfo(3, null);
				callBackInfo.ConfigCallBack(1, null);
				PlayActionInfo playActionInfo = new PlayActionInfo(callBackInfo);
				playActionInfo.dependInfos = new ActionDependInfo[]
				{
					new ActionDependInfo(1)
				};
				ScaleActionInfo scaleActionInfo = new ScaleActionInfo();
				scaleActionInfo.scale = memberInfo.originScale;
				// Speed is -2 here, where the burst-pause chain scales up at speed 2.
				scaleActionInfo.speed = -2f;
				playActionInfo.next = scaleActionInfo;
				playActionInfo.InjectRecursion(this._dynamicInfo);
				result = playActionInfo;
			}
			else
			{
				ScaleActionInfo scaleActionInfo2 = new ScaleActionInfo();
				scaleActionInfo2.scale = memberInfo.originScale;
				scaleActionInfo2.speed = -2f;
				scaleActionInfo2.InjectRecursion(this._dynamicInfo);
				result = scaleActionInfo2;
			}
			return result;
		}
	}
}
