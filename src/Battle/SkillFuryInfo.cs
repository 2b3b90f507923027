/*
 * Logs a skill effect that grants fury to a target as a FURY entry. CaculateAll sets immunity
 * first, because the fury amount is left at zero for an immune target. The amount is the effect's
 * fixed furyNumbers, and only when the effect type is FURY.
 */
using UnityEngine;

namespace Battle
{
    public class SkillFuryInfo : SkillLogInfo, IEffectInfo, IFuryInfo, ILogInfo
	{
		private SkillFuryEffect _skillEffect;
		private MemberInfo _target;
		private bool _isImmune;
		private long _hitValue;

		public SkillFuryInfo(MemberInfo caster, MemberInfo target, IActiveSkillInfo skillInfo, SkillFuryEffect skillEffect)
			: base(caster, skillInfo)
		{
			_target = target;
			_skillEffect = skillEffect;
		}

		public void CaculateAll()
		{
			_isImmune = CaculateIsImmune();
			_hitValue = CaculateHitValue();
		}

        private bool CaculateIsImmune()
        {
            bool result = false;

            // A target that cannot take magic damage is treated as immune to fury as well.
            if (!target.inflictMagicDamage)
            {
                result = true;
            }

            return result;
        }
        
		private long CaculateHitValue()
		{
			float hitValue = 0;

			if (!this.isImmune && this.isHit)
			{
				// FURY is the only case, so any other effect type leaves hitValue at 0.
				switch (_skillEffect.type)
				{
					case (int)SkillEffectType.FURY:
						hitValue = _skillEffect.furyNumbers;
						break;
				}
			}

			// The float amount is truncated toward zero when cast to long.
			return (long)hitValue;
		}


		public MemberInfo target
		{
			get { return _target; }
		}

		public bool isImmune
		{
			get { return _isImmune; }
		}

		public bool isHit
		{
			get { return true; }
		}

		public bool causeTargetDead
		{
			get { return false; }
		}


		public long hitValue
		{
			get { return _hitValue; }
		}


		/// <summary>
		/// isHit is always true, so the mark is 4 when immune and 0 otherwise.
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

				return result;
			}
		}


		public override LogType logType
		{
			get { return LogType.FURY; }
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
