/*
 * Inserts a blink into the target member's actions. GetInsertAction builds a BlinkActionInfo from
 * time and minDistance, takes its destination from the offset, and wraps it in a MoveActionPackage
 * for _target. TickDown watches that package and raises condition 2 once its state reaches 3.
 */
using Interface;
using System.Collections.Generic;
using UnityEngine;
namespace Battle
{
	public class BlinkTargetActionInfo : InsertActionInfo
	{
		[DynamicDepend(1, null)]
		private Vector3 _to;
		[DynamicDepend(1, null)]
		private MemberInfo _toTarget;
		public float time;
		public MemberOffset offset;
		public float minDistance;
		public override int detailType
		{
			get
			{
				return 22;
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
		public BlinkTargetActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public BlinkTargetActionInfo(ActionCallBackInfo callBackInfos) : base(callBackInfos)
		{
		}
		public override ActionPackage GetInsertAction()
		{
			// The package is cached, so the destination is fixed at the first call; later writes
			// to to or toTarget don't change it.
			if (this._actionPackage == null)
			{
				BlinkActionInfoRaw blinkActionInfoRaw = new BlinkActionInfoRaw();
				blinkActionInfoRaw.time = this.time;
				blinkActionInfoRaw.minDistance = this.minDistance;
				BlinkActionInfo blinkActionInfo = new BlinkActionInfo();
				blinkActionInfo.SetRaw(blinkActionInfoRaw);
				// A destination member, when injected, overrides the fixed point.
				if (this._toTarget != null)
				{
					blinkActionInfo.to = this.offset.OffsetBy(this._toTarget);
				}
				else
				{
					blinkActionInfo.to = this.offset.OffsetBy(this._to);
				}
				this._actionPackage = new MoveActionPackage(this._target, blinkActionInfo);
			}
			return this._actionPackage;
		}
		public override void TickDown(float deltaTime)
		{
			if (this._actionPackage != null && this._actionPackage.state == 3)
			{
				// Raised before base.TickDown, so the base tick already sees the condition.
				base.InjectCondition(2, true);
			}
			base.TickDown(deltaTime);
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			BlinkTargetActionInfoRaw blinkTargetActionInfoRaw = raw as BlinkTargetActionInfoRaw;
			this.time = blinkTargetActionInfoRaw.time;
			this.offset = blinkTargetActionInfoRaw.offset;
			this.minDistance = blinkTargetActionInfoRaw.minDistance;
		}
	}
}
