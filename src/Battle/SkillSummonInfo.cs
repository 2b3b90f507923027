/*
 * Logs a skill's summon as a SUMMON entry and assigns the summoned object an id at construction.
 */
using System;

using UnityEngine;

namespace Battle
{
	public class SkillSummonInfo : SkillLogInfo
	{
		private SkillSummonEffect _summonEffect;
		private int _summonObjectId;

		public SkillSummonInfo(MemberInfo caster, IActiveSkillInfo skillInfo, SkillSummonEffect summonEffect)
			: base(caster, skillInfo)
		{
			_summonEffect = summonEffect;

			// Summon type 4 gets id 0. Any other type draws a random eight-digit id;
			// Random.Range's integer upper bound is exclusive.
			switch (_summonEffect.summonType)
			{
				case 4:
                    _summonObjectId = 0;
					break;
				default:
					_summonObjectId = UnityEngine.Random.Range(10000000, 99999999);
					break;
			}
		}

		public SkillSummonEffect summonEffect
		{
			get { return _summonEffect; }
		}

		public int summonObjectId
		{
			get { return _summonObjectId; }
		}

		public override LogType logType
		{
			get { return LogType.SUMMON; }
		}
	}
}
