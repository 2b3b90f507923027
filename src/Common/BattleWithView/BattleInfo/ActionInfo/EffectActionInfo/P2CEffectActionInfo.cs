/*
 * Settings and collision bookkeeping for an effect that goes from one endpoint to another with
 * speed, time and a y curve. Each endpoint is a stored point or a member shifted by its own
 * offset. CollisionEnter counts contacts per member. On a member's first contact, it records the
 * member in currentCollision and has the caster dispatch a create_action event carrying this
 * object, whose actionRaw and createPackage other code can then read. Wall, floor and exit
 * callbacks do nothing.
 */
using Interface.Base;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
    public class P2CEffectActionInfo : EffectActionInfo, IActionInfo, ICreateActionInfo, ICollisionInfo
    {
        public MemberOffset fromOffset;
        public MemberOffset toOffset;
        public AnimationCurve yCurve;
        public float speed;
        public float time;
        public int side;
        /// <summary>
        /// Nested raw kept as given and exposed through actionRaw; SetRaw does not inspect it.
        /// </summary>
        private ActionInfoRaw _actionRaw;
        private ActionPackageBase _createPackage;
        /// <summary>
        /// Members in order of their first contact; nothing in this class removes entries.
        /// </summary>
        private List<MemberInfo> _currentCollision;
        /// <summary>
        /// Contact count per member. This class never resets it, so a member that leaves and
        /// re-enters is counted again but not added again.
        /// </summary>
        private Dictionary<MemberInfo, int> _collisions;


        [DynamicDepend(0)]
        private Vector3 _from;
        [DynamicDepend(1)]
        private Vector3 _to;


        [DynamicDepend(0)]
        private MemberInfo _fromInfo;
        [DynamicDepend(1)]
        private MemberInfo _toInfo;
        [DynamicDepend(2)]
        private MemberInfo _caster;


        /// <summary>
        /// Both constructors create the two collections, so collision handling needs no null
        /// checks.
        /// </summary>
        public P2CEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
        {
            this._collisions = new Dictionary<MemberInfo, int>();
            this._currentCollision = 
                new List<MemberInfo>();
        }
        public P2CEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
        {
            this._collisions = new Dictionary<MemberInfo, int>();
            this._currentCollision =
                new List<MemberInfo>();
        }


        public override int detailType { get { return EffectActionType.P2C; } }
        public List<MemberInfo> currentCollision { get { return this._currentCollision; } }
        public Vector3 from { get { return _fromInfo == null ? fromOffset.OffsetBy(_from) : fromOffset.OffsetBy(_fromInfo); } set { this._from = value; } }
        public Vector3 to { get { return _toInfo == null ? toOffset.OffsetBy(_to) : toOffset.OffsetBy(_toInfo); } set { this._to = value; } }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as P2CEffectActionInfoRaw;

            this.fromOffset = actionRaw.fromOffset;
            this.toOffset = actionRaw.toOffset;
            this.yCurve = actionRaw.yCurve;
            this.speed = actionRaw.speed;
            this.time = actionRaw.time;
            this.side = actionRaw.side;
            this._actionRaw = actionRaw.actionRaw;
        }


        public int collisionType { get { return CollisionType.EFFECT; } }
        /// <summary>
        /// Only MEMBER collisions count. For example, a member touching three times gets counts 1,
        /// 2 and 3; only the first passes the &lt;= 1 check, so the member is added and the event
        /// fires once. _caster must already be set when a first contact arrives.
        /// </summary>
        public void CollisionEnter(ICollisionInfo info)
        {
            if (info.collisionType == CollisionType.MEMBER)
            {
                var character = info as MemberInfo;
                if (!this._collisions.ContainsKey(character)) this._collisions.Add(character, 0);
                this._collisions[character]++;

                if (this._collisions[character] <= 1)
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
