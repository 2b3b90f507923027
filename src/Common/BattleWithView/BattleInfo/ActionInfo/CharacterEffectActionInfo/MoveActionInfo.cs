/*
 * Move settings: the destination is built from a stored point or a target member, optionally
 * relative to the caster. SetRaw copies the curves, yOffset, time and offset from the raw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class MoveActionInfo : CharacterEffectActionInfo
    {
        [DynamicDepend(0)]
        private Vector3 _to;

        [DynamicDepend(0)]
        private MemberInfo _target;

        [DynamicDepend(1)]
        private MemberInfo _caster;


        public float time;
        public AnimationCurve sCurve;
        public AnimationCurve yCurve;
        public float yOffset;
        public MemberOffset offset;


        public MoveActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public MoveActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return CharacterEffectActionType.MOVE; } }
        public MemberInfo caster { get { return _caster; } }

        public Vector3 to
        {
            get
            {
                // With a target, a CASTER_TO_TARGET offset uses both caster and target, and any
                // other type uses only the target. Without a target, the stored point is offset.
                // The setter writes only the point, so it is ignored while a target is set.
                return _target == null ?
                         offset.OffsetBy(_to) :
                         (offset.type == RelMemberType.CASTER_TO_TARGET ?
                             offset.OffsetBy(_caster, _target) :
                             offset.OffsetBy(_target));
            }
            set { this._to = value; }
        }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as MoveActionInfoRaw;

            // No timer is kept or reset here, unlike the blink actions; time is only stored.
            this.offset = actionRaw.offset;
            this.time = actionRaw.time;
            this.sCurve = actionRaw.sCurve;
            this.yCurve = actionRaw.yCurve;
            this.yOffset = actionRaw.yOffset;
        }
    }
}
