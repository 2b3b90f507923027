/*
 * Settings for an effect fixed to a named bone of a target member, with a local transform and
 * duration copied from the raw by SetRaw. Its target slot is filled through InjectTarget, which
 * also records whether the depend was the caster so that isDependOnCaster can report it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class StaticBoneEffectActionInfo : EffectActionInfo
    {
        public string boneName;
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale;
        public float duration;


        private bool _isDependOnCaster;

        [DynamicDepend(0, "InjectTarget")]
        private MemberInfo _target;


        public StaticBoneEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public StaticBoneEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return EffectActionType.STATIC_BONE; } }
        public MemberInfo target { set { this._target = value; } }
        /// <summary>
        /// Named by the attribute on _target. A non-member depend leaves _target null, and the
        /// caster flag is only ever set to true here, never cleared.
        /// </summary>
        private void InjectTarget(ActionDependInfo dependInfo, object depend)
        {
            if (dependInfo.type == ActionDependType.CASTER)
                this._isDependOnCaster = true;
            this._target = depend as MemberInfo;
        }

        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as StaticBoneEffectActionInfoRaw;

            this.boneName = actionRaw.boneName;
            this.localPosition = actionRaw.localPosition;
            // The raw stores Euler angles in degrees; they are turned into a quaternion once here.
            this.localRotation = Quaternion.Euler(actionRaw.localRotationEuler);
            this.localScale = actionRaw.localScale;
            this.duration = actionRaw.duration;
        }

        public override bool isDependOnCaster { get { return _isDependOnCaster; } }
    }
}
