/*
 * Records a fury change that a buff applies to its target as a BUFF_FURY log entry, built from an
 * existing SkillBuffInfo whose caster, skill and target it reuses. CaculateAll must run before
 * isImmune is read. hitValue is not computed here: it stays zero until a caller sets it.
 */
using UnityEngine;

namespace Battle
{
	public class BuffFuryInfo : SkillLogInfo, IEffectInfo, IFuryInfo, ILogInfo
	{
		private MemberInfo _target;
		private SkillBuffInfo _buffInfo;

		private bool _isImmune;
		private long _hitValue;

		public BuffFuryInfo(SkillBuffInfo buffInfo)
			: base(buffInfo.caster, buffInfo.skillInfo)
		{
			_target = buffInfo.target;
			_buffInfo = buffInfo;
		}

		public void CaculateAll()
		{
			_isImmune = CaculateIsImmune();
		}

		/// <summary>
		/// The target is immune exactly when it cannot take magic damage; no side relation or
		/// negative flag is checked here.
		/// </summary>
		private bool CaculateIsImmune()
		{
			bool result = false;

			if (!target.inflictMagicDamage)
			{
				result = true;
			}

			return result;
		}

		public long hitValue
		{
			get { return _hitValue; }
			set { _hitValue = value; }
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


		// BuffFuryInfo
		public SkillBuffInfo buffInfo
		{
			get { return _buffInfo; }
		}


		/// <summary>
		/// isHit is always true, so only the immune bit (1 &lt;&lt; 2, value 4) can ever be set.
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
			get { return LogType.BUFF_FURY; }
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
