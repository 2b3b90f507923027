/*
 * Expands a swap into a chain of two actions that trade positions. GetExpandAction first checks
 * whether the caster is one of the two targets. If it is, a BlinkActionInfo is aimed at the other
 * target's position and followed by a BlinkTargetActionInfo aimed at the caster's position.
 * Otherwise, two BlinkTargetActionInfo steps are each aimed at the other target's spot. Every
 * destination is read when the expansion is built, and the chain receives this action's dynamic
 * info.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Battle
{
    public class SwapActionInfo : WrappedActionInfo
    {
        [DynamicDepend(0)]
        private MemberInfo _caster;

        [DynamicDepend(1)]
        private MemberInfo _target1;

        [DynamicDepend(2)]
        private MemberInfo _target2;

        public float time;


        public SwapActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public SwapActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return SpecialActionType.SWAP; } }
        public override ActionInfo GetExpandAction()
        {
            var expandTarget = null as MemberInfo;
            var index = -1;

            // index is the DynamicDepend slot of the target that is not the caster, so
            // dependInfos[index] can be reused for it. If the caster equals both targets, the
            // second check wins and index ends as 1.
            if (_caster == _target1) { expandTarget = _target2; index = 2; }
            if (_caster == _target2) { expandTarget = _target1; index = 1; }

            if (expandTarget != null)
            {
                // Only the first step gets a NEXT callback; the second step is built with none and
                // attached as its next.
                var blinkCallBackInfo = new ActionCallBackInfo(ActionType.CHARACTER_EFFECT, null);
                blinkCallBackInfo.ConfigCallBack(ActionCallBackType.NEXT, null);
                var blinkActionInfo = new BlinkActionInfo(blinkCallBackInfo);
                blinkActionInfo.SetRaw(new BlinkActionInfoRaw { time = this.time }); blinkActionInfo.to = expandTarget.position;
                blinkActionInfo.dependInfos = new ActionDependInfo[] { dependInfos[index] };

                var blinkTargetSelfActionInfo = new BlinkTargetActionInfo((List<ActionCallBackInfo>)null);
                blinkTargetSelfActionInfo.SetRaw(new BlinkTargetActionInfoRaw { time = this.time });
                blinkTargetSelfActionInfo.to = _caster.position;
                blinkTargetSelfActionInfo.dependInfos = new ActionDependInfo[] { dependInfos[index], new ActionDependInfo(ActionDependType.CASTER) };

                blinkActionInfo.next = blinkTargetSelfActionInfo;
                blinkActionInfo.InjectRecursion(this._dynamicInfo);
                return blinkActionInfo;
            }
            else
            {
                var blinkTargetCallBackInfo = new ActionCallBackInfo(ActionType.CHARACTER_EFFECT, null);
                blinkTargetCallBackInfo.ConfigCallBack(ActionCallBackType.NEXT, null);
                var blinkTargetInfo1 = new BlinkTargetActionInfo(blinkTargetCallBackInfo);
                // Both positions are read here, before either step runs, so each target is aimed
                // at the other's starting spot.
                blinkTargetInfo1.SetRaw(new BlinkTargetActionInfoRaw { time = this.time }); blinkTargetInfo1.to = _target2.position;
                // The two steps list the same two depends in opposite order.
                blinkTargetInfo1.dependInfos = new ActionDependInfo[] { dependInfos[1], dependInfos[2] };

                var blinkTargetInfo2 = new BlinkTargetActionInfo((List<ActionCallBackInfo>)null);
                blinkTargetInfo2.SetRaw(new BlinkTargetActionInfoRaw { time = this.time });
                blinkTargetInfo2.to = _target1.position;
                blinkTargetInfo2.dependInfos = new ActionDependInfo[] { dependInfos[2], dependInfos[1] };

                blinkTargetInfo1.next = blinkTargetInfo2;
                // InjectRecursion is called on the head only, with this swap's _dynamicInfo.
                blinkTargetInfo1.InjectRecursion(this._dynamicInfo);
                return blinkTargetInfo1;
            }
        }
        public MemberInfo target1 { get { return _target1; } }
        public MemberInfo target2 { get { return _target2; } }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as SwapActionInfoRaw;

            this.time = actionRaw.time;
        }
    }
}
