/*
 * Blink settings: the destination is a stored point or, when set, a member, shifted by offset.
 * Update advances a timer until it passes time, and SetRaw zeroes that timer.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Battle
{
    public class BlinkActionInfo : CharacterEffectActionInfo
    {
        [DynamicDepend(0)]
        private Vector3 _to;

        [DynamicDepend(0)]
        private MemberInfo _target;

        private float _count;


        public MemberOffset offset;
        public float minDistance;
        public float time;


        public BlinkActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public BlinkActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return CharacterEffectActionType.BLINK; } }
        /// <summary>
        /// A set _target wins over the stored point. The setter writes only the point, so assigning
        /// to has no visible effect while a target is set.
        /// </summary>
        public Vector3 to { get { return _target == null ? offset.OffsetBy(_to) : offset.OffsetBy(_target); } set { this._to = value; } }
        public Vector3 relatedTo { get { return _target == null ? _to : _target.position; } }


        /// <summary>
        /// With time 0.5 and steps of 0.2, the totals are 0.2, 0.4 and 0.6, so only the third call
        /// returns true.
        /// </summary>
        public bool Update(float count)
        {
            return (_count += count) > time;
        }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as BlinkActionInfoRaw;

            this.offset = actionRaw.offset;
            this.minDistance = actionRaw.minDistance;
            this.time = actionRaw.time;
            this._count = 0;
        }
    }
}
