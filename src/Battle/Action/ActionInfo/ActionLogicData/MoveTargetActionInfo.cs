/*
 * Inserts a curved move for the target member. On the first request, GetInsertAction copies time,
 * both curves and yOffset into a MoveActionInfo, picks the destination from the offset, and caches
 * a MoveActionPackage for _target. TickDown raises condition 2 once that package reaches state 3.
 */
using Interface;
using System.Collections.Generic;
using UnityEngine;
namespace Battle
{
	public class MoveTargetActionInfo : InsertActionInfo
	{
		[DynamicDepend(1, null)]
		private MemberInfo _caster;
		[DynamicDepend(2, null)]
		private Vector3 _to;
		[DynamicDepend(2, null)]
		private MemberInfo _toTarget;
		public MemberOffset offset;
		public float time;
		public AnimationCurve sCurve;
		public AnimationCurve yCurve;
		public float yOffset;
		public override int detailType
		{
			get
			{
				return 17;
			}
		}
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public Vector3 to
		{
			set
			{
				this._to = value;
			}
		}
		public MemberInfo toTarget
		{
			set
			{
				this._toTarget = value;
			}
		}
		public MoveTargetActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public override ActionPackage GetInsertAction()
		{
			// Built only once, so later changes to the public fields or to the destinations don't
			// reach the cached package.
			if (this._actionPackage == null)
			{
				MoveActionInfoRaw moveActionInfoRaw = new MoveActionInfoRaw();
				moveActionInfoRaw.time = this.time;
				moveActionInfoRaw.sCurve = this.sCurve;
				moveActionInfoRaw.yCurve = this.yCurve;
				moveActionInfoRaw.yOffset = this.yOffset;
				MoveActionInfo moveActionInfo = new MoveActionInfo();
				moveActionInfo.SetRaw(moveActionInfoRaw);
				if (this._toTarget != null)
				{
					// Offset type 3 is resolved from the caster and _target together, rather than
					// from toTarget.
					if (this.offset.type == 3)
					{
						moveActionInfo.to = this.offset.OffsetBy(this._caster, this._target);
					}
					else
					{
						moveActionInfo.to = this.offset.OffsetBy(this._toTarget);
					}
				}
				else
				{
					// Without a destination member, the offset is applied to the fixed point.
					moveActionInfo.to = this.offset.OffsetBy(this._to);
				}
				this._actionPackage = new MoveActionPackage(this._target, moveActionInfo);
			}
			return this._actionPackage;
		}
		public override void TickDown(float deltaTime)
		{
			if (this._actionPackage != null && this._actionPackage.state == 3)
			{
				base.InjectCondition(2, true);
			}
			base.TickDown(deltaTime);
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			MoveTargetActionInfoRaw moveTargetActionInfoRaw = raw as MoveTargetActionInfoRaw;
			this.offset = moveTargetActionInfoRaw.offset;
			this.time = moveTargetActionInfoRaw.time;
			this.sCurve = moveTargetActionInfoRaw.sCurve;
			this.yCurve = moveTargetActionInfoRaw.yCurve;
			this.yOffset = moveTargetActionInfoRaw.yOffset;
		}
	}
}
