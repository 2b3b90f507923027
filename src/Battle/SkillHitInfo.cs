/*
 * Resolves one damage or heal hit of a skill on a target and logs it as HIT. The constructor
 * gathers the skill's conditional extra effects for this caster and target, plus the skill's self
 * drains effects. CaculatePre rolls hit and critical once; CaculateAll later recomputes everything
 * else with real set to true and keeps those rolls. Each pass runs in a fixed order (effect type,
 * immunity, extra effects, damage, kill-based extra effects, kill, fury, drains) because each step
 * reads fields set by earlier ones. The damage step also rebuilds the follow-up SkillExtraHitInfo
 * list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	public class SkillHitInfo : SkillLogInfo, IEffectInfo, IHitInfo, ILogInfo
	{
		private SkillEffect _skillEffect;
		/// <summary>
		/// Copied from the effect at the start of each pass. It is switched to HEAL when the target
		/// absorbs damage, so read it only after a pass.
		/// </summary>
		private int _skillEffectType;
		private MemberInfo _target;
		private int _hitCount;

		private bool _isImmune;
		private bool _isHit;
		private bool _isCritical;
		private long _hitValue;
		private float _casterFury;
		private float _targetFury;
		private bool _causeTargetDead;
		/// <summary>
		/// Set during the damage step when TakeIncrease or TakeReduce returns a positive change.
		/// These flags feed bits 4 and 5 of extraMark.
		/// </summary>
		private bool _increaseDamage;
		private bool _reduceDamage;

		/// <summary>
		/// Rebuilt at the end of each pass, and null until CaculatePre or CaculateAll has run.
		/// </summary>
		private List<SkillDrainsInfo> _drainsInfos;
		private List<SkillDrainsEffect> _drainsEffects;

		/// <summary>
		/// Cleared and refilled only when a damage hit lands. After a miss, immunity or heal it
		/// keeps whatever an earlier pass left in it.
		/// </summary>
		private List<SkillExtraHitInfo> _extraHitInfos;
		/// <summary>
		/// _extraRawEffects holds every candidate fixed at construction. _extraEffects is the
		/// subset whose conditions held on the latest pass.
		/// </summary>
		private List<SkillExtraEffect> _extraEffects;
        private List<SkillExtraEffect> _extraRawEffects;

		public SkillHitInfo(MemberInfo caster, MemberInfo target, ISkillInfo skillInfo, SkillEffect skillEffect, int hitCount)
			: base(caster, skillInfo)
		{
			_target = target;
			_hitCount = hitCount;

			_skillEffect = skillEffect;

			List<SkillEffect> rawEffects = new List<SkillEffect>();
			// A self-targeted hit uses the skill's self extra effects. Otherwise the effects are
			// looked up by the caster's side relation to the target.
			if (caster == target)
			{
				rawEffects.AddRange(skillInfo.FindSelfEffect((int)SkillEffectType.EXTRA_EFFECT));
			}
			else
			{
				int relation = caster.GetSideRelation(target.side, true);
				rawEffects.AddRange(skillInfo.FindEffect((int)SkillEffectType.EXTRA_EFFECT, relation));
			}
			_extraRawEffects = rawEffects.ConvertAll<SkillExtraEffect>(each => each as SkillExtraEffect);

			List<SkillEffect> rawEffs = new List<SkillEffect>();
			// Drains effects always come from the skill's self list, whoever the target is.
			rawEffs.AddRange(skillInfo.FindSelfEffect((int)SkillEffectType.DRAINS));
			_drainsEffects = rawEffs.ConvertAll<SkillDrainsEffect>(each => each as SkillDrainsEffect);

            _extraHitInfos = new List<SkillExtraHitInfo>();
		}


		/// <summary>
		/// This first pass is the only place hit and critical are rolled, so it must run before
		/// CaculateAll.
		/// </summary>
		public void CaculatePre()
		{
			_skillEffectType = CaculateSkillEffectType();
			_isImmune = CaculateIsImmune();
			_isHit = CaculateIsHit();
			_isCritical = CaculateIsCritical();
            // Extra effects are chosen in two steps. First come the hp- and buff-based conditions,
            // before damage. Then comes the kill condition, which needs the damage just computed.
            _extraEffects = CaculateExtraEffects1();
			// Passes real = false to TakeIncrease and TakeReduce; CaculateAll passes true.
			_hitValue = CaculateHitValue(false);
			_extraEffects = CaculateExtraEffects2();
			_causeTargetDead = CaculateCauseTargetDead();
			_casterFury = CaculateCasterFury();
			_targetFury = CaculateTargetFury();
			_drainsInfos = CaculateDrains();
		}

		public void CaculateAll()
		{
			_skillEffectType = CaculateSkillEffectType();
			_isImmune = CaculateIsImmune();
			// IsHit在CalculatePre中已经决定，不需要再次计算
			// IsCritical在CalculatePre中已经决定，不需要再次计算
			_extraEffects = CaculateExtraEffects1();
			_hitValue = CaculateHitValue(true);
			_extraEffects = CaculateExtraEffects2();
			_causeTargetDead = CaculateCauseTargetDead();
			_casterFury = CaculateCasterFury();
			_targetFury = CaculateTargetFury();
			_drainsInfos = CaculateDrains();
		}

		private int CaculateSkillEffectType()
		{
			return _skillEffect.type;
		}

		/// <summary>
		/// Only damage effects can be immune: hitType 1 checks physical vulnerability and hitType 2
		/// checks magic vulnerability. Any other hit type, and any heal, is never immune.
		/// </summary>
		private bool CaculateIsImmune()
		{
			bool result = false;

			if (skillEffectType == (int)SkillEffectType.DAMAGE)
			{
				switch (hitType)
				{
					case 1:
						if (!target.inflictPhsycalDamage)
						{
							result = true;
						}
						break;
					case 2:
						if (!target.inflictMagicDamage)
						{
							result = true;
						}
						break;
				}
			}

			return result;
		}

		private bool CaculateIsHit()
		{
			double hitPercent = -1;

			switch (skillEffectType)
			{
				case (int)SkillEffectType.DAMAGE:
					// Dodge lowers the chance, and less so the more the caster out-levels the
					// target, but the chance never drops below 85%. Example: dodge 66 at equal
					// levels gives 1 - 66/33 = -1, which is raised to 0.85.
					hitPercent = Math.Min(1.0f, Math.Max(0.85f, 1.0f - target.attribute.dodge / (11.7f * Math.Max(0, caster.level - target.level) + 33)));
					break;
				case (int)SkillEffectType.HEAL:
					hitPercent = 1.0f;
					break;
			}

			// Any effect type other than DAMAGE or HEAL keeps hitPercent at -1. The roll is never
			// negative, so that hit always misses.
			return UnityEngine.Random.Range(0.0f, 1.0f) <= hitPercent;
		}
 
        // 物理源自 physical_critical： 暴击率 = min(75%,max(15%,(caster.physical_critical - target.physical_critical)/(12*target.level + 248)))
        // 魔法源自 magical_critical： 暴击率  =  min(65%,max(5%,(caster.magical_critical - target.magical_critical)/(5.2*target.level + 145)))
		private bool CaculateIsCritical()
		{
			// Stays -1 unless a landed, non-immune damage hit has hitType 1 or 2, and -1 makes the
			// roll always fail.
			double criticalPercent = -1;

			if (!isImmune && isHit && skillEffectType == (int)SkillEffectType.DAMAGE)
			{
				switch (hitType)
				{
					case 1:
						// Example: caster crit 400, target crit 100 and target level 1 give 300 /
						// 260 ≈ 1.15, which is capped at 75%.
						criticalPercent = Math.Min(0.75f, Math.Max(0.15f, (caster.attribute.physical_critical - target.attribute.physical_critical) / (12 * target.level + 248)));
						break;
					case 2:
						criticalPercent = Math.Min(0.65f, Math.Max(0.05f, (caster.attribute.magical_critical - target.attribute.magical_critical) / (5.2f * target.level + 145)));
						break;
				}
			}

			return UnityEngine.Random.Range(0.0f, 1.0f) <= criticalPercent;
		}


        // hitValue = (物理攻击*系数%+固定值)/(1+物理防御穿透幅度)+固定值
		private long CaculateHitValue(bool real)
		{
			float hitValue = 0;

			if (!this.isImmune && this.isHit)
			{
				switch (skillEffectType)
				{
					case (int)SkillEffectType.DAMAGE:
						SkillDamageEffect damageEffect = _skillEffect as SkillDamageEffect;

						float effectValue = 0.0f;
						float criticalValue = 0.0f;
						float changeValue = 0.0f;
                        switch (damageEffect.damageFomula)
                        {
                            case 1:
                                // Formula 1 scales with missing hp times damagePercent, kept at
                                // least damageNumbers and at most attackNumbers. It then divides
                                // by magic defence above piercing, with the divisor based on the
                                // caster's level. Example: max hp 1000, hp 400, percent 0.1,
                                // damageNumbers 50, attackNumbers 80 gives 60 before defence.
                                effectValue = Math.Min(Math.Max((target.attribute.maxHp - target.hp) * damageEffect.damagePercent, damageEffect.damageNumbers), damageEffect.attackNumbers) / (1.0f + Math.Max(0, (target.attribute.magical_def - caster.attribute.magical_piercing) / (6 * caster.level + 180)));
                                break;
                            default:
                                switch (hitType)
                                {
                                    case 1:
                                        // 物理伤害
                                        effectValue = (caster.attribute.physical_attack * damageEffect.damagePercent + damageEffect.attackNumbers) / (1.0f + Math.Max(0, (target.attribute.physical_def - caster.attribute.physical_piercing) / (6.7f * target.level + 213.3f))) + damageEffect.damageNumbers;
                                        break;
                                    case 2:
                                        // 魔法伤害
                                        effectValue = (caster.attribute.magical_attack * damageEffect.damagePercent + damageEffect.attackNumbers) / (1.0f + Math.Max(0, (target.attribute.magical_def - caster.attribute.magical_piercing) / (4.9f * target.level + 193f))) + damageEffect.damageNumbers;
                                        break;
                                }
                                break;
                        }

						if (isCritical)
						{
							// A critical adds the base amount again, so 1600 becomes 3200 before
							// the increase and reduce steps.
							criticalValue = effectValue;
						}


                        // 险甲：所有来源的伤害增加x%
                        float increaseValue = target.attribute.TakeIncrease(effectValue, real);
                        // Both the increase and the reduce are computed from the base amount, not
                        // from the critical bonus.
                        if (increaseValue > 0)
                        {
                            changeValue += increaseValue;
                            _increaseDamage = true;
                        }
                        else
                        {
                            _increaseDamage = false;
                        }

                        // 帽子：物理/魔法/随机来源的伤害减少x%
                        float reduceValue = target.attribute.TakeReduce(hitType, effectValue, real);
                        if (reduceValue > 0)
                        {
                            changeValue -= reduceValue;
                            _reduceDamage = true;
                        }
                        else
                        {
                            _reduceDamage = false;
                        }
                        
						// 技能伤害 = 技能攻击系数计算出的伤害 + 暴击增加值 + 伤害增加值
						hitValue = -(effectValue + criticalValue + changeValue);

						// An absorbing target turns the damage into healing and this hit into a
						// HEAL effect. Later steps then give no damage fury, and the kill check
						// adds a positive value.
						if (target.absorbDamage)
						{
							_skillEffectType = (int)SkillEffectType.HEAL;
							hitValue = -hitValue;
						}

                        // Rebuilt on every landed damage pass, so CaculateAll replaces the entries
                        // made by CaculatePre. Each entry's hitValue stays zero until its own
                        // CaculateAll runs.
                        _extraHitInfos.Clear();
                        // Rise-attack hits apply only to NORMAL skills, one per caster
                        // riseAttackInfos entry, each worth a percent of the base amount plus a
                        // fixed number. Example: 0.2 and 10 on 1600 give 330.
                        if (this.skillInfo.type == (int)SkillType.NORMAL)
                        {
                            List<RiseAttackInfo> riseAttackInfos = this.caster.attribute.riseAttackInfos;
                            for (int index = 0; index < riseAttackInfos.Count; ++index)
                            {
                                RiseAttackInfo info = riseAttackInfos[index];

                                float riseAttackHit = info.percent * effectValue + info.numbers;
                                SkillExtraHitInfo extraHitInfo = new SkillExtraHitInfo(caster, target, skillInfo, hitCount, hitType, (long)riseAttackHit);
                                _extraHitInfos.Add(extraHitInfo);
                            }
                        }

                        // The combo properties read extraEffects as chosen before damage, so
                        // effects added afterwards by the kill condition cannot trigger them in
                        // the same pass.
                        BuffTemplate comboBuff = effectComboBuff;
                        if (comboBuff != null)
                        {
                            float comboHit = target.attribute.CaculateComboDamage(effectValue, comboBuff);
                            SkillExtraHitInfo extraHitInfo = new SkillExtraHitInfo(caster, target, skillInfo, hitCount, hitType, (long)comboHit);
                            _extraHitInfos.Add(extraHitInfo);
                        }

                        float extraValue = effectComboT;
                        if (extraValue != 0)
                        {
                            SkillExtraHitInfo extraHitInfo = new SkillExtraHitInfo(caster, target, skillInfo, hitCount, hitType, (long)extraValue);
                            _extraHitInfos.Add(extraHitInfo);
                        }
						break;
					case (int)SkillEffectType.HEAL:
						SkillHealEffect healEffect = _skillEffect as SkillHealEffect;

						// 治疗伤害 = (caster.magical_attack*治疗系数+治疗固定值)*（1+治疗强化）
						float healValue = 0;
						// Example: magical attack 200, healPercent 1.5, healNumbers 50 and heal 20
						// give (300 + 50) * 1.2 = 420.
						healValue = (caster.attribute.magical_attack * healEffect.healPercent + healEffect.healNumbers) * (1.0f + caster.attribute.heal / 100.0f);
						hitValue = healValue;
						break;
				}
			}

			// The cast truncates toward zero, so -1600.7 becomes -1600.
			return (long)hitValue;
		}

        /// <summary>
        /// Starts a fresh list and keeps the raw effects whose pre-damage condition holds.
        /// Condition type 1 checks the target's current hp and type 3 checks its buffs. Type 2 is
        /// left for the second step, and other types are never taken.
        /// </summary>
        List<SkillExtraEffect> CaculateExtraEffects1()
        {
            _extraEffects = new List<SkillExtraEffect>();

            for (int i = 0; i < _extraRawEffects.Count; i++)
            {
                SkillExtraEffect effect = _extraRawEffects[i];

                switch (effect.conditionType)
                {
                    case 1:
                        // The threshold is a fixed hp plus a fraction of max hp given in
                        // ten-thousandths. Example: raw values 0 and 5000 on 2000 max hp select
                        // the effect while hp is below 1000.
                        float hpCondition1 = int.Parse(effect.conditionRaw[0].ToString());
                        float hpCondition2 = int.Parse(effect.conditionRaw[1].ToString()) / 10000.0f;
                        if (target.hp < hpCondition1 + hpCondition2 * target.attribute.maxHp)
                        {
                            _extraEffects.Add(effect);
                        }
                        break;
                    case 3:
                        // The condition holds when GetBuffsById, called with this id and count,
                        // returns any buff.
                        int conditionValueId = int.Parse(effect.conditionRaw[0].ToString());
                        int conditionExistCount = int.Parse(effect.conditionRaw[1].ToString());
                        if (target.buffInfo.GetBuffsById(conditionValueId, conditionExistCount).Count > 0)
                        {
                            _extraEffects.Add(effect);
                        }
                        break;
                }
            }
            return _extraEffects;
        }


        /// <summary>
        /// Appends condition-2 effects to the list built by the first step. It must run after
        /// CaculateExtraEffects1 and after hitValue is set, because the kill check reads both.
        /// </summary>
        List<SkillExtraEffect> CaculateExtraEffects2()
		{
			for (int i = 0; i < _extraRawEffects.Count; i++)
			{
				SkillExtraEffect effect = _extraRawEffects[i];

                switch (effect.conditionType)
                {
                    case 2:
                        if (CaculateCauseTargetDead())
                        {
                            _extraEffects.Add(effect);
                        }
                        break;
                }
			}

			return _extraEffects;
		}

		/// <summary>
		/// Only living targets that cannot revive qualify. A KILL_TARGET extra effect counts as a
		/// kill on any landed hit, even against an undead target. Otherwise the hp check applies,
		/// and only to a non-undead target.
		/// </summary>
		private bool CaculateCauseTargetDead()
		{
			bool result = false;

			if (target.lifeState == LifeState.LIVE && !target.canRevive)
			{
				if (effectCauseTargetDead)
				{
					result = true;
				}
				else if (!target.undead)
				{
					if (target.hp + hitValue <= 0)
					{
						result = true;
					}
				}
			}

			return result;
		}

		float CaculateCasterFury()
		{
			float fury = 0;

			if (caster.GetSideRelation(target.side, true) == 2)
			{
				if (skillEffectType == (int)SkillEffectType.DAMAGE && hitValue <= 0)
				{
					// NORMAL skills give a flat 65 and DODGE skills 0. Others scale with the
					// damage's share of max hp, capped at 150, then split by hit count. Example:
					// 400 on 2000 max hp gives 79 with hitCount 1, and 79 / 1.6 ≈ 49.4 with
					// hitCount 2.
					switch (skillInfo.type)
					{
						case (int)SkillType.NORMAL:
							fury = 65;
							break;
						case (int)SkillType.DODGE:
							fury = 0;
							break;
						default:
							fury = Math.Min(150, 50 + 145 * -hitValue / target.attribute.maxHp) / (0.6f * hitCount + 0.4f);
							break;
					}
				}

				// A kill adds 300 on top, even when the damage term gave 0.
				if (causeTargetDead)
				{
					fury += 300;
				}
			}

			return fury;
		}

		float CaculateTargetFury()
		{
			float fury = 0;

			// Target fury uses the same capped share term as caster fury, with no skill-type case
			// and no hit-count split.
			if (caster.GetSideRelation(target.side, true) == 2 && skillEffectType == (int)SkillEffectType.DAMAGE && hitValue <= 0)
			{
				fury = Math.Min(150, 50 + 145 * -hitValue / target.attribute.maxHp);
			}

			return fury;
		}

		/// <summary>
		/// Runs only for landed hits. A damage hit with hitType 1 adds one default lifesteal drain,
		/// and each self drains effect adds one more. Each entry copies this hit's hitValue at
		/// construction, and its amount stays zero until its own CaculateAll runs.
		/// </summary>
		List<SkillDrainsInfo> CaculateDrains()
		{
			List<SkillDrainsInfo> result = new List<SkillDrainsInfo>();

			if (!this.isImmune && this.isHit)
			{
				if (skillEffectType == (int)SkillEffectType.DAMAGE && hitType == 1)
				{
					result.Add(new SkillDrainsInfo(this));
				}

                foreach (SkillDrainsEffect effect in _drainsEffects)
				{
                    result.Add(new SkillDrainsInfo(this, effect));
				}
			}

			return result;
		}


		public MemberInfo target
		{
			get { return _target; }
		}

		public int hitCount
		{
			get { return _hitCount; }
		}

		public bool isImmune
		{
			get { return _isImmune; }
		}

		public bool isHit
		{
			get { return _isHit; }
		}


		public bool isCritical
		{
			get { return _isCritical; }
		}

		/// <summary>
		/// Comes from the skill, not the effect, so every hit of one skill shares it.
		/// </summary>
		public int hitType
		{
			get { return skillInfo.hitType; }
		}

		public long hitValue
		{
			get { return _hitValue; }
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

        public bool increaseDamage
        {
            get { return _increaseDamage; }
        }

        public bool reduceDamage
        {
            get { return _reduceDamage; }
        }

		public int skillEffectType
		{
			get { return _skillEffectType; }
		}

		public List<SkillDrainsInfo> drainsInfos
		{
			get { return _drainsInfos; }
		}

		public List<SkillExtraHitInfo> extraHitInfos
		{
			get { return _extraHitInfos; }
		}

		public List<SkillExtraEffect> extraEffects
		{
			get { return _extraEffects; }
		}


		/// <summary>
		/// True for any landed hit whose chosen extra effects include a KILL_TARGET trigger;
		/// immunity is not checked.
		/// </summary>
		public bool effectCauseTargetDead
		{
			get
			{
				return isHit && extraEffects.Find(delegate(SkillExtraEffect effect)
					{
						return effect.triggerType == (int)SkillExtraEffectTriggerType.KILL_TARGET;
					}) != null;
			}
		}

		/// <summary>
		/// Takes the first COMBO_BUFF effect and looks up the template keyed by its two trigger
		/// values joined with "_". Returns null when there is no such effect, or on a miss or
		/// immunity.
		/// </summary>
		public BuffTemplate effectComboBuff
		{
			get
			{
				BuffTemplate result = null;

				if (!isImmune && isHit)
				{
					SkillExtraEffect comboEffect = extraEffects.Find(delegate(SkillExtraEffect effect)
						{
							return effect.triggerType == (int)SkillExtraEffectTriggerType.COMBO_BUFF;
						});

					if (comboEffect != null)
					{
						int buffId = int.Parse(comboEffect.triggerRaw[0].ToString());
						int buffEffectId = int.Parse(comboEffect.triggerRaw[1].ToString());
						result = TemplateProxy.GetTemplate<BuffTemplate>(buffId + "_" + buffEffectId);
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Builds a fresh ActiveSkillInfo for each ACTIVE_SKILL effect from three templates. An
		/// effect is skipped unless all three templates are found. Unlike the combo properties,
		/// this does not check hit or immunity.
		/// </summary>
		public List<ActiveSkillInfo> effectTriggerSkills
		{
			get
			{
				List<ActiveSkillInfo> skillInfos = new List<ActiveSkillInfo>();

				List<SkillExtraEffect> rawEffects = extraEffects.FindAll(delegate(SkillExtraEffect effect)
					{
						return effect.triggerType == (int)SkillExtraEffectTriggerType.ACTIVE_SKILL;
					});

				foreach (SkillExtraEffect effect in rawEffects)
				{
					int skillId = int.Parse(effect.triggerRaw[0].ToString());
					int skillEffectId = int.Parse(effect.triggerRaw[1].ToString());

					SkillDescript skillDescript = TemplateProxy.GetTemplate<SkillDescript>(skillId.ToString());
					SkillTemplate skillTemplate = TemplateProxy.GetTemplate<SkillTemplate>(skillId.ToString());
					SkillData skillData = TemplateProxy.GetTemplate<SkillData>(skillId + "_" + skillEffectId);

					if (skillDescript != null && skillTemplate != null && skillData != null)
					{
						ActiveSkillInfo skillInfo = new ActiveSkillInfo(skillDescript, skillTemplate);
						skillInfo.UpdateData(skillData);
						skillInfos.Add(skillInfo);
					}
				}

				return skillInfos;
			}
		}

		/// <summary>
		/// Uses only the first COMBO_VT effect. If this hit and the caster's last hit on the same
		/// target with the given skill id both landed without immunity, it returns that last
		/// hitValue times the given factor. Otherwise it returns 0.
		/// </summary>
		float effectComboT
		{
			get
			{
				float extraValue = 0;

				List<SkillExtraEffect> rawEffects = extraEffects.FindAll(delegate(SkillExtraEffect effect)
					{
						return effect.triggerType == (int)SkillExtraEffectTriggerType.COMBO_VT;
					});

				if (rawEffects.Count > 0)
				{
					int skillId = int.Parse(rawEffects[0].triggerRaw[0].ToString());
					SkillHitInfo lastHitInfo = caster.sharedBattleInfo.FindLastHitInfo(caster, target, skillId);
					if (!lastHitInfo.isImmune && lastHitInfo.isHit && !isImmune && isHit)
					{
						float extraPercent = float.Parse(rawEffects[0].triggerRaw[1].ToString());
						extraValue = lastHitInfo.hitValue * extraPercent;
					}
				}

				return extraValue;
			}
		}


		/// <summary>
		/// Bit values: 1 critical, 2 miss, 4 immune, 8 kill, 16 increased damage, 32 reduced
		/// damage. Critical and the two damage-change bits are set only on a landed, non-immune
		/// hit; the kill bit is independent.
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
				else
				{
					if (isCritical)
					{
						result |= (1 << 0);
					}

					if (increaseDamage)
					{
						result |= (1 << 4);
					}

					if (reduceDamage)
					{
						result |= (1 << 5);
					}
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
			get { return LogType.HIT; }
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
