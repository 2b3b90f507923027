/*
 * Settings for an effect that goes from one endpoint to another with speed, a y curve and yOffset.
 * Each endpoint is a stored point or a member shifted by its own offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class P2PEffectActionInfo : EffectActionInfo
    {
        public MemberOffset fromOffset;
        public MemberOffset toOffset;
        public AnimationCurve yCurve;
        public float yOffset;
        public float speed;
        public bool follow;


        [DynamicDepend(0)]
        private Vector3 _from;
        [DynamicDepend(1)]
        private Vector3 _to;


        [DynamicDepend(0)]
        private MemberInfo _fromInfo;
        [DynamicDepend(1)]
        private MemberInfo _toInfo;


        /// <summary>
        /// follow defaults to true, but SetRaw overwrites it with the raw's value.
        /// </summary>
        public P2PEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { follow = true; }
        public P2PEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { follow = true; }


        public override int detailType { get { return EffectActionType.P2P; } }
        /// <summary>
        /// For each end, a set member wins over the stored point. The setters write only the
        /// points, so they do nothing visible while that end's member is set.
        /// </summary>
        public Vector3 from { get { return _fromInfo == null ? fromOffset.OffsetBy(_from) : fromOffset.OffsetBy(_fromInfo); } set { this._from = value; } }
        public Vector3 to { get { return _toInfo == null ? toOffset.OffsetBy(_to) : toOffset.OffsetBy(_toInfo); } set { this._to = value; } }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as P2PEffectActionInfoRaw;

            this.fromOffset = actionRaw.fromOffset;
            this.toOffset = actionRaw.toOffset;
            this.yCurve = actionRaw.yCurve;
            this.yOffset = actionRaw.yOffset;
            this.speed = actionRaw.speed;
            this.follow = actionRaw.follow;
        }
    }
}
