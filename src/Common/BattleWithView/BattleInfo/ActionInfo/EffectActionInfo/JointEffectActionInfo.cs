/*
 * Joint effect settings: two endpoints, each a stored point or a member shifted by its own offset,
 * plus a duration from the raw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class JointEffectActionInfo : EffectActionInfo
    {
        public MemberOffset fromOffset;
        public MemberOffset toOffset;
        public float time;

        /// <summary>
        /// Endpoint slots: index 0 feeds _from and _fromInfo, and index 1 feeds _to and _toInfo.
        /// </summary>
        [DynamicDepend(0)]
        private Vector3 _from;
        [DynamicDepend(1)]
        private Vector3 _to;

        [DynamicDepend(0)]
        private MemberInfo _fromInfo;
        [DynamicDepend(1)]
        private MemberInfo _toInfo;


        public JointEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public JointEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }

        public override int detailType { get { return EffectActionType.JOINT; } }
        /// <summary>
        /// For each end independently, a set member wins over the stored point. The setters write
        /// only the points, so they have no effect on an end whose member is set.
        /// </summary>
        public Vector3 from { get { return _fromInfo == null ? fromOffset.OffsetBy(_from) : fromOffset.OffsetBy(_fromInfo); } set { this._from = value; } }
        public Vector3 to { get { return _toInfo == null ? toOffset.OffsetBy(_to) : toOffset.OffsetBy(_toInfo); } set { this._to = value; } }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as JointEffectActionInfoRaw;

            this.fromOffset = actionRaw.fromOffset;
            this.toOffset = actionRaw.toOffset;
            this.time = actionRaw.time;
        }
    }
}
