/*
 * Expands a burst-pause step into a concrete action chain, chosen from the member found under
 * dependency 1. If that member's burstNeedPause is set, the chain is a pause, then effect 11036,
 * then a scale-up; otherwise the pause is left out. The head of the chain receives this action's
 * dynamic info through InjectRecursion and is returned.
 */
using System.Collections.Generic;
namespace Battle
{
	public class BurstPauseActionInfo : WrappedActionInfo
	{
		public override int detailType
		{
			get
			{
				return 18;
			}
		}
		public BurstPauseActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public BurstPauseActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public override ActionInfo GetExpandAction()
		{
			MemberInfo memberInfo = this._dynamicInfo.FindDepend(new ActionDependInfo(1)) as MemberInfo;
			ActionInfo result;
			if (memberInfo.burstNeedPause)
			{
				ActionCallBackInfo callBackInfo = new ActionCallBackInfo(3, null);
				callBackInfo.ConfigCallBack(1, null);
				PauseActionInfo pauseActionInfo = new PauseActionInfo(callBackInfo);
				pauseActionInfo.dependInfos = new ActionDependInfo[]
				{
					new ActionDependInfo(1)
				};
				ActionCallBackInfo callBackInfo2 = new ActionCallBackInfo(3, null);
				callBackInfo2.ConfigCallBack(1, null);
				StaticEffectActionInfo staticEffectActionInfo = new StaticEffectActionInfo(callBackInfo2);
				staticEffectActionInfo.effectId = 11036;
				staticEffectActionInfo.offset = new MemberOffset(1, new UnityEngine.Vector3(0f, 0f, 0f));
				staticEffectActionInfo.follow = false;
				staticEffectActionInfo.dependInfos = new ActionDependInfo[]
				{
					new ActionDependInfo(1),
					new ActionDependInfo(1)
				};
				ScaleActionInfo scaleActionInfo = new ScaleActionInfo();
				// The target scale is 1.4 times originScale, so originScale 1.2 gives 1.68, and it
				// is approached at speed 2.
				scaleActionInfo.scale = (this._dynamicInfo.FindDepend(new ActionDependInfo(1)) as MemberInfo).originScale * 1.4f;
				scaleActionInfo.speed = 2f;
				// Linking through next fixes the order: pause, then effect, then scale.
				pauseActionInfo.next = staticEffectActionInfo;
				staticEffectActionInfo.next = scaleActionInfo;
				// Called on the head only after the whole chain has been linked.
				pauseActionInfo.InjectRecursion(this._dynamicInfo);
				result = pauseActionInfo;
			}
			else
			{
				ActionCallBackInfo callBackInfo3 = new ActionCallBackInfo(3, null);
				callBackInfo3.ConfigCallBack(1, null);
				StaticEffectActionInfo staticEffectActionInfo2 = new StaticEffectActionInfo(callBackInfo3);
				staticEffectActionInfo2.effectId = 11036;
				staticEffectActionInfo2.offset = new MemberOffset(1, new UnityEngine.Vector3(0f, 0f, 0f));
				staticEffectActionInfo2.follow = false;
				staticEffectActionInfo2.dependInfos = new ActionDependInfo[]
				{
					new ActionDependInfo(1),
					new ActionDependInfo(1)
				};
				ScaleActionInfo scaleActionInfo2 = new ScaleActionInfo();
				scaleActionInfo2.scale = (this._dynamicInfo.FindDepend(new ActionDependInfo(1)) as MemberInfo).originScale * 1.4f;
				scaleActionInfo2.speed = 2f;
				staticEffectActionInfo2.next = scaleActionInfo2;
				// Same effect and scale steps as the other branch, without the pause.
				staticEffectActionInfo2.InjectRecursion(this._dynamicInfo);
				result = staticEffectActionInfo2;
			}
			return result;
		}
	}
}
