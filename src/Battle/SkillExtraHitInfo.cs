/*
 * Logs an extra hit that SkillHitInfo spawns from rise attacks and combo effects, as HIT_EXTRA. It
 * takes a precomputed amount. CaculateAll turns that amount into a signed hit value, then runs a
 * kill check and computes fury for both sides. The order matters because each step reads the
 * previous result. This hit never misses and is never immune or critical.
 */
using System;

namespace Battle
{
    public class SkillExtraHitInfo : SkillLogInfo, IEffectInfo, IHitInfo, ILogInfo
	{
		private MemberInfo _target;
		private int _skillEffectType;
		private int _hitType;
		private long _hitRawValue;
		private long _hitValue;
		private int _hitCount;
		private float _casterFury;
		private float _targetFury;
		private bool _causeTargetDead;

		public SkillExtraHitInfo(MemberInfo caster, MemberInfo target, ISkillInfo skillInfo, int hitCount, int hitRawType, long hitRawValue)
			: base(caster, skillInfo)
		{
			_target = target;
			_hitCount = hitCount;
			_hitType = hitRawType;
			_hitRawValue = hitRawValue;
			// Starts at 1. CaculateHitValue switches it to 2 when the target absorbs damage, and
			// that switch turns off the damage-based fury on both sides.
			_skillEffectType = 1;
		}

		public void CaculateAll()
		{
			_hitValue = CaculateHitValue();
			_causeTargetDead = CaculateCauseTargetDead();
			_casterFury = CaculateCasterFury();
			_targetFury = CaculateTargetFury();
		}

		private long CaculateHitValue()
		{
			float hitValue = 0;

			if (!this.isImmune && this.isHit)
			{
				// Damage is stored negative. For an absorbing target the sign is flipped back, so
				// the amount heals it.
				hitValue = -_hitRawValue;

				if (target.absorbDamage)
				{
					_skillEffectType = 2;
					hitValue = -hitValue;
				}
			}

			return (long)hitValue;
		}

        // 是否造成击杀
		private bool CaculateCauseTargetDead()
		{
			bool result = false;

			// A kill needs a living target that cannot revive and is not undead, plus a hit that
			// brings hp to zero or below. For example, hp 50 with hitValue -50 counts.
			if (target.lifeState == LifeState.LIVE && !target.canRevive && !target.undead)
			{
				if (target.hp + hitValue <= 0)
				{
					result = true;
				}
			}

			return result;
		}

        float CaculateCasterFury()
		{
			float fury = 0;

			if (caster.GetSideRelation(target.side, true) == 2)
			{
				if (skillInfo.type != (int)SkillType.DODGE && skillEffectType == 1 && hitValue <= 0)
				{
					// The fury term is based on the damage's share of max hp and is split across
					// hits. Example: 400 damage on 2000 max hp with hitCount 1 gives (30 + 35) / 1
					// = 65; with hitCount 3 the divisor is 2, giving 32.5.
					fury = (30 + 175 * -hitValue / target.attribute.maxHp) / (0.5f * hitCount + 0.5f);
				}

				if (causeTargetDead)
				{
					// A kill adds 300 even when the damage term was skipped.
					fury += 300;
				}
			}

			return fury;
		}

		float CaculateTargetFury()
		{
			float fury = 0;

			if (caster.GetSideRelation(target.side, true) == 2 && skillEffectType == 1 && hitValue <= 0)
			{
				// Target fury uses the same share term as caster fury, capped at 150, with no
				// hit-count split.
				fury = Math.Min(150, 30 + 175 * -hitValue / target.attribute.maxHp);
			}

			return fury;
		}


		public MemberInfo target
		{
			get { return _target; }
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
			get { return _hitType; }
		}

		public long hitValue
		{
			get { return _hitValue; }
		}

		public int skillEffectType
		{
			get { return _skillEffectType; }
		}

		public int hitCount
		{
			get { return _hitCount; }
		}

		public float casterFury
		{
			get { return _casterFury; }
		}

		public float targetFury
		{
			get { return _targetFury; }
		}

		public bool causeTargetDead
		{
			get { return _causeTargetDead; }
		}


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
			get { return LogType.HIT_EXTRA; }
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
