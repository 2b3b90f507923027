/*
 * Logs life drained back to the caster from a damage hit as HIT_DRAINS. It is built from a
 * SkillHitInfo and keeps that hit's value clamped to zero or below. CaculateAll then turns it into
 * a positive amount, either from a drains effect's percent plus a fixed number, or, without an
 * effect, from the caster's lifesteal. The caster is also the target.
 */
using System;

namespace Battle
{
    public class SkillDrainsInfo : SkillLogInfo, IEffectInfo, IHitInfo, ILogInfo
	{
		private long _hitRawValue;
		private long _hitValue;
		private SkillDrainsEffect _drainsEffect;

		public SkillDrainsInfo(SkillHitInfo hitInfo)
			: base(hitInfo.caster, hitInfo.skillInfo)
		{
			// Damage values are negative; Math.Min turns any positive (heal) value into 0, so with
			// no drains effect a heal hit drains nothing.
			_hitRawValue = Math.Min(hitInfo.hitValue, 0);
		}

		public SkillDrainsInfo(SkillHitInfo hitInfo, SkillDrainsEffect drainsEffect)
			: base(hitInfo.caster, hitInfo.skillInfo)
		{
			_hitRawValue = Math.Min(hitInfo.hitValue, 0);
			_drainsEffect = drainsEffect;
		}

		public void CaculateAll()
		{
			_hitValue = CaculateHitValue();
		}

		private long CaculateHitValue()
		{
			float hitValue = 0;

			if (!this.isImmune && this.isHit)
			{
				if (_drainsEffect != null)
				{
					hitValue = -_hitRawValue * _drainsEffect.percent + _drainsEffect.numbers;
				}
				else
				{
					// Default rate is 0.007 * lifesteal^0.9 + 0.017. Example: lifesteal 0 gives
					// 1.7%, so a raw value of -1000 drains 17.
					hitValue = -_hitRawValue * (0.007f * (float)Math.Pow(caster.attribute.lifesteal, 0.9f) + 0.017f);
				}
			}

			// The cast to long truncates toward zero.
			return (long)hitValue;
		}


		public MemberInfo target
		{
			get { return caster; }
		}

		public bool isImmune
		{
			get { return false; }
		}

		public bool isHit
		{
			get { return true; }
		}


		public bool isCritical
		{
			get { return false; }
		}

		public int hitType
		{
			get { return 0; }
		}

		public long hitValue
		{
			get { return _hitValue; }
		}

		public int skillEffectType
		{
			get { return 2; }
		}

		public float casterFury
		{
			get { return 0; }
		}

		public float targetFury
		{
			get { return 0; }
		}

		public bool causeTargetDead
		{
			get { return false; }
		}


		/// <summary>
		/// Immune, miss, critical and kill are all constant false here, so the mark is always 0.
		/// </summary>
		public int extraMark
		{
			get
			{
				int result = 0;

				if (isImmune)
				{
					result |= (1 << 2);
				}
				else if (!isHit)
				{
					result |= (1 << 1);
				}
				else if (isCritical)
				{
					result |= (1 << 0);
				}

				if (causeTargetDead)
				{
					result |= (1 << 3);
				}

				return result;
			}
		}


		public override LogType logType
		{
			get { return LogType.HIT_DRAINS; }
		}


		// IEffectInfo
        MemberInfo IEffectInfo.caster
		{
            get { return this.caster; }
		}

        float ILogInfo.timeStamp
        {
            get { return timeStamp; }
        }
    }
}
