/*
 * Settings and collision bookkeeping for an effect placed at a point or on a target member.
 * locate, rotation and localScale derive its placement from the target when one is set, and
 * otherwise from the stored point and the caster. InjectTarget fills the target slot and notes
 * whether it came from the caster. CollisionEnter lets each member trigger up to eachTimes
 * contacts; each one is recorded in currentCollision and announced by the caster as a
 * create_action event carrying this object.
 */
using Interface.Base;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
    public class StaticCollideEffectActionInfo : EffectActionInfo, IActionInfo, ICreateActionInfo, ICollisionInfo
    {
        public MemberOffset offset;
        public bool follow;
        public float duration;
        public bool scale;
        public int side;
        /// <summary>
        /// Maximum number of contacts per member that are acted on; 0 means none.
        /// </summary>
        public int eachTimes;
        private ActionInfoRaw _actionRaw;
        private ActionPackageBase _createPackage;
        private List<MemberInfo> _currentCollision;
        private Dictionary<MemberInfo, int> _collisions;



        private bool _isDependOnCaster;

        [DynamicDepend(0)]
        private Vector3 _locate;

        [DynamicDepend(0, "InjectTarget")]
        private MemberInfo _target;

        [DynamicDepend(1)]
        private MemberInfo _caster;


        public StaticCollideEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
        {
            this._collisions = new Dictionary<MemberInfo, int>();
            this._currentCollision =
                new List<MemberInfo>();
        }
        public StaticCollideEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
        {
            this._collisions = new Dictionary<MemberInfo, int>();
            this._currentCollision =
                new List<MemberInfo>();
        }


        public override int detailType { get { return EffectActionType.STATIC_COLLIDE; } }
        public List<MemberInfo> currentCollision { get { return this._currentCollision; } }
        public Vector3 locate
        {
            get
            {
                // A set target wins over the stored point; the setter writes only the point.
                return _target == null ?
                        offset.OffsetBy(_locate) :
                        offset.OffsetBy(_target);
            }
            set { this._locate = value; }
        }
        public Quaternion rotation
        {
            get
            {
                // A FORWARD offset faces along the target's dir with the target's up, and other
                // types copy the target's rotation. Without a target, the effect faces from the
                // caster toward locate, so _caster must be set in that case.
                if (_target != null) return offset.type == RelMemberType.FORWARD ?
                        Quaternion.LookRotation(_target.dir, _target.rotation * Vector3.up) :
                        _target.rotation;
                else return Quaternion.LookRotation(this.locate - this._caster.position, this._caster.rotation * Vector3.up);
            }
        }
        /// <summary>
        /// Each axis is the target radius times that axis of currentScale, divided by 0.5 and
        /// capped at 2. Radius 0.5 at scale 1 gives 1; radius 1.5 gives 3, which is capped to 2.
        /// With no target, the scale is Vector3.one.
        /// </summary>
        public Vector3 localScale { get { return _target == null ? Vector3.one : new Vector3(Mathf.Min(_target.radius * _target.currentScale.x / .5f, 2), Mathf.Min(_target.radius * _target.currentScale.y / .5f, 2), Mathf.Min(_target.radius * _target.currentScale.z / .5f, 2)); } }
        /// <summary>
        /// Named by the attribute on _target. A non-member depend leaves _target null, and the
        /// caster flag is never cleared once set.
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

            var actionRaw = raw as StaticCollideEffectActionInfoRaw;

            this.offset = actionRaw.offset;
            this.follow = actionRaw.follow;
            this.duration = actionRaw.duration;
            this.scale = actionRaw.scale;
            this.side = actionRaw.side;
            this.eachTimes = actionRaw.eachTimes;
            this._actionRaw = actionRaw.actionRaw;
        }
        public override bool isDependOnCaster { get { return _isDependOnCaster; } }


        public int collisionType { get { return CollisionType.EFFECT; } }
        /// <summary>
        /// With eachTimes 2, a member's contacts count 1, 2 and 3. The first two pass, so the
        /// member is added to currentCollision twice and two events fire; the third is ignored.
        /// Non-member collisions are ignored.
        /// </summary>
        public void CollisionEnter(ICollisionInfo info)
        {
            if (info.collisionType == CollisionType.MEMBER)
            {
                var character = info as MemberInfo;
                if (!this._collisions.ContainsKey(character)) this._collisions.Add(character, 0);
                this._collisions[character]++;

                if (this._collisions[character] <= this.eachTimes)
                {
                    this._currentCollision.Add(character);
                    this._caster.DispatchEvent(new MemberInfoEvent("create_action", this));
                }
            }
        }
        public void CollisionEnterWall(int id) { }
        public void CollisionEnterFloor(int id) { }
        public void CollisionExit(ICollisionInfo info) { }
        public void CollisionExitWall(int id) { }
        public void CollisionExitFloor(int id) { }


        public MemberInfo caster { get { return this._caster; } }
        public ActionInfoRaw actionRaw { get { return this._actionRaw; } }
        public ActionPackageBase createPackage { get { return this._createPackage; } set { this._createPackage = value; } }
    }
}
