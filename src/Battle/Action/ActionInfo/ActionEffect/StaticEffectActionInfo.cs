/*
 * Places a visual effect relative to a member or a fixed point. Raw data supplies the offset,
 * follow, duration and scale values, while dependency injection fills the point, target and
 * caster. The locate, rotation and localScale properties then turn these into a placement. When a
 * target member is present, it takes precedence over the stored point.
 */
using Interface;
using System.Collections.Generic;
using UnityEngine;
namespace Battle
{
	public class StaticEffectActionInfo : EffectActionInfo
	{
		public MemberOffset offset;
		public bool follow;
		public float duration;
		public bool scale;
		/// <summary>
		/// Set only by InjectTarget, when the injected dependency has type 1, and read back through
		/// isDependOnCaster.
		/// </summary>
		private bool _isDependOnCaster;
		[DynamicDepend(0, null)]
		private Vector3 _locate;
		/// <summary>
		/// Filled through InjectTarget rather than by direct assignment, so the caster flag is
		/// recorded along with the target.
		/// </summary>
		[DynamicDepend(0, "InjectTarget")]
		private MemberInfo _target;
		[DynamicDepend(1, null)]
		private MemberInfo _caster;
		public override int detailType
		{
			get
			{
				return 1;
			}
		}
		public Vector3 locate
		{
			get
			{
				if (this._target != null)
				{
					return this.offset.OffsetBy(this._target);
				}
				return this.offset.OffsetBy(this._locate);
			}
			set
			{
				this._locate = value;
			}
		}
		public Quaternion rotation
		{
			get
			{
				if (this._target != null)
				{
					// Offset type 2 faces along the target's dir and keeps the target's own up
					// axis; any other type copies the target's rotation.
					if (this.offset.type == 2)
					{
						return Quaternion.LookRotation(this._target.dir, this._target.rotation * Vector3.up);
					}
					return this._target.rotation;
				}
				else
				{
					// With no target, the effect faces from the caster toward the computed locate
					// point, so a caster has to be injected for this path.
					return Quaternion.LookRotation(this.locate - this._caster.position, this._caster.rotation * Vector3.up);
				}
			}
		}
		public Vector3 localScale
		{
			get
			{
				if (this._target != null)
				{
					// Each axis is radius × scale / 0.5, capped at 2. At scale 1, radius 0.25
					// gives 0.5, and radius 1.5 gives 3, which is clamped to 2.
					return new Vector3(Mathf.Min(this._target.radius * this._target.currentScale.x / 0.5f, 2f), Mathf.Min(this._target.radius * this._target.currentScale.y / 0.5f, 2f), Mathf.Min(this._target.radius * this._target.currentScale.z / 0.5f, 2f));
				}
				return Vector3.one;
			}
		}
		public MemberInfo target
		{
			set
			{
				this._target = value;
			}
		}
		public StaticEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public StaticEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		private void InjectTarget(ActionDependInfo dependInfo, object depend)
		{
			if (dependInfo.type == 1)
			{
				this._isDependOnCaster = true;
			}
			this._target = (depend as MemberInfo);
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			StaticEffectActionInfoRaw staticEffectActionInfoRaw = raw as StaticEffectActionInfoRaw;
			this.offset = staticEffectActionInfoRaw.offset;
			this.follow = staticEffectActionInfoRaw.follow;
			this.duration = staticEffectActionInfoRaw.duration;
			this.scale = staticEffectActionInfoRaw.scale;
		}
		public override bool isDependOnCaster
		{
			get
			{
				return this._isDependOnCaster;
			}
		}
	}
}
