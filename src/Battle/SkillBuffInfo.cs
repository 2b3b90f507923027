/*
 * Decides whether a skill's buff lands on a target and logs it as BUFF. CaculateAll fixes immunity
 * and then a random hit roll. Set negative before calling it, because immunity reads that flag.
 */
using System;

using UnityEngine;

namespace Battle
{
	public class SkillBuffInfo : SkillLogInfo, IEffectInfo, ILogInfo
	{
		private SkillBuffEffect _skillEffect;
		private MemberInfo _target;

		private bool _isImmune;
		private bool _isHit;

		/// <summary>
		/// When true, the buff is never immune.
		/// </summary>
		private bool _negative;

		public SkillBuffInfo(MemberInfo caster, MemberInfo target, ISkillInfo skillInfo, SkillBuffEffect skillEffect)
			: base(caster, skillInfo)
		{
			_target = target;
			_skillEffect = skillEffect;
		}

		public void CaculateAll()
		{
			_isImmune = CaculateIsImmune();
			_isHit = CaculateIsHit();
		}

		private bool CaculateIsImmune()
		{
			bool result = false;

			// Immunity needs all three conditions: the buff is not negative, the caster's side
			// relation to the target is 2, and the target cannot take magic damage.
			if (!_negative && caster.GetSideRelation(target.side, true) == 2 && !target.inflictMagicDamage)
			{
				result = true;
			}

			return result;
		}

		private bool CaculateIsHit()
		{
			double buffPercent = 0;

			buffPercent = _skillEffect.buffPercent;

			if (buffPercent == 0)
			{
				// This fallback runs only when the effect's buffPercent is 0. It clamps to [0.35,
				// 1]. Example: equal skill, caster and target levels with dodge 33 gives 1 - 33/33
				// = 0, which is raised to 0.35.
				buffPercent = Math.Min(1.0f, Math.Max(0.35f, 1.0f + (0.05f * (skillInfo.level - target.level)) - target.attribute.dodge / (11.7f * Math.Max(0, caster.level - target.level) + 33)));
			}

			return UnityEngine.Random.Range(0.0f, 1.0f) <= buffPercent;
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
			get { return _isHit; }
		}

		public bool causeTargetDead
		{
			get { return false; }
		}


		public BuffTemplate buffTemplate
		{
			get { return _skillEffect.buffTemplate; }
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

				return result;
			}
		}

		public bool negative
		{
			get { return _negative; }
			set { _negative = value; }
		}


		public override LogType logType
		{
			get { return LogType.BUFF; }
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
