/*
 * Rotation settings: the facing goal is a stored point or a member, shifted by offset. SetRaw
 * copies only that offset from the raw.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    public class RotateActionInfo : CharacterEffectActionInfo
    {
        [DynamicDepend(0)]
        private Vector3 _to;

        [DynamicDepend(0)]
        private MemberInfo _target;

        public MemberOffset offset;


        public RotateActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public RotateActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return CharacterEffectActionType.ROTATE; } }
        public Vector3 to { get { return _target == null ? offset.OffsetBy(this._to) : offset.OffsetBy(_target); } set { this._to = value; } }
        /// <summary>
        /// Write-only, so callers can aim at a member directly; once set, it takes precedence over
        /// the stored point in to.
        /// </summary>
        public MemberInfo target { set { this._target = value; } }



        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as RotateActionInfoRaw;

            this.offset = actionRaw.offset;
        }
    }
}
