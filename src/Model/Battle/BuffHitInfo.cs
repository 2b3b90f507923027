/*
 * Records one buff tick landing on its target and works out its outcome. The caller fills hitType,
 * hitRawValue and skillEffectRawType, then calls CaculateAll, which settles effect type, immunity,
 * signed hit value, reversal and lethality in that order, each step reading the earlier results.
 * hitValue is negative for damage and positive for healing, and extraMark folds the outcome flags
 * into one bit mask. Hit and critical are fixed values, so a buff hit never misses and never
 * crits.
 */
namespace Battle
{
    public class BuffHitInfo : SkillLogInfo, IHitInfo
    {
        private MemberInfo _target;
        private SkillBuffInfo _buffInfo;
        private int _skillEffectRawType;
        private int _skillEffectType;
        private int _hitType;
        private bool _isImmune;
        private long _hitRawValue;
        private long _hitValue;
        private bool _causeTargetDead;
        private bool _increaseDamage;
        private bool _reduceDamage;
        private bool _effectRevert;

        /// <summary>
        /// Caster and skill come from the buff itself, and the target is captured once here.
        /// </summary>
        public BuffHitInfo(SkillBuffInfo buffInfo) : base(buffInfo.caster, buffInfo.skillInfo)
        {
            _target = buffInfo.target;
            _buffInfo = buffInfo;
        }

        /// <summary>
        /// Order matters: immunity needs the effect type, the hit value needs immunity, reversal
        /// flips the computed hit value and type, and the death check must see the final sign;
        /// running the reversal before the hit value would lose the flip.
        /// </summary>
        public void CaculateAll()
        {
            _skillEffectType = CaculateSkillEffectType();
            _isImmune = CaculateIsImmune();
            _hitValue = CaculateHitValue();
            _effectRevert = CaculateEffectRevert();
            _causeTargetDead = CaculateCauseTargetDead();
        }

        private int CaculateSkillEffectType()
        {
            // The effect type starts as the raw type; only CaculateEffectRevert changes it
            // afterwards.
            return _skillEffectRawType;
        }

        private bool CaculateIsImmune()
        {
            bool isImmune = false;
            // Only damage can be resisted: a physical hit is blocked when the target cannot take
            // physical damage, a magic hit when it cannot take magic damage, and any other hit
            // type is never immune.
            if (skillEffectType == SkillEffectType.DAMAGE)
            {
                switch (hitType)
                {
                    case SkillHitType.PHYSICAL:
                        if (!target.inflictPhsycalDamage)
                        {
                            isImmune = true;
                        }
                        break;
                    case SkillHitType.MAGIC:
                        if (!target.inflictMagicDamage)
                        {
                            isImmune = true;
                        }
                        break;
                }
            }
            return isImmune;
        }

        private long CaculateHitValue()
        {
            // Value stays 0 for immune hits and for effect types other than damage and heal.
            float value = 0f;
            if (!isImmune && isHit)
            {
                switch (skillEffectType)
                {
                    case SkillEffectType.DAMAGE:
                        // Worked example: raw 100, increase 20, reduce 30 gives damageValue 90 and
                        // a hit value of -90; the two flags record whether each adjustment was
                        // positive.
                        float damageValue = hitRawValue;
                        float increaseValue = target.attribute.TakeIncrease(hitRawValue, true);
                        if (increaseValue > 0)
                        {
                            damageValue += increaseValue;
                            _increaseDamage = true;
                        }
                        else
                        {
                            _increaseDamage = false;
                        }
                        float reduceValue = target.attribute.TakeReduce(hitType, hitRawValue, true);
                        if (reduceValue > 0)
                        {
                            damageValue -= reduceValue;
                            _reduceDamage = true;
                        }
                        else
                        {
                            _reduceDamage = false;
                        }
                        value -= damageValue;
                        break;
                    case SkillEffectType.HEAL:
                        // Heals add the raw value unchanged, with no increase or reduce step.
                        value += hitRawValue;
                        break;
                }
            }
            // The cast truncates toward zero, so -90.7 becomes -90.
            return (long)value;
        }

        private bool CaculateEffectRevert()
        {
            bool effectRevert = false;
            if (!isImmune && isHit && skillEffectType == SkillEffectType.DAMAGE)
            {
                // A damage-absorbing target turns the hit into a heal by switching the effect type
                // and flipping the sign, so -90 becomes +90.
                if (target.absorbDamage)
                {
                    effectRevert = true;
                    _skillEffectType = SkillEffectType.HEAL;
                    _hitValue = -_hitValue;
                }
            }
            return effectRevert;
        }

        private bool CaculateCauseTargetDead()
        {
            bool causeTargetDead = false;
            // Only a living target that can neither revive nor is undead can be killed; with hp 80
            // and a hit value of -90, 80 + -90 = -10 is at most 0, so the hit is marked lethal.
            if (target.lifeState == LifeState.LIVE && !target.canRevive && !target.undead)
            {
                if (target.hp + hitValue <= 0)
                {
                    causeTargetDead = true;
                }
            }
            return causeTargetDead;
        }

        public SkillBuffInfo buffInfo
        {
            get
            {
                return _buffInfo;
            }
        }

        public MemberInfo target
        {
            get
            {
                return _target;
            }
        }

        public bool isImmune
        {
            get
            {
                return _isImmune;
            }
        }

        public bool isHit
        {
            get
            {
                return true;
            }
        }

        public bool isCritical
        {
            get
            {
                return false;
            }
        }

        public int hitType
        {
            get
            {
                return _hitType;
            }
            set
            {
                _hitType = value;
            }
        }

        public long hitRawValue
        {
            get
            {
                return _hitRawValue;
            }
            set
            {
                _hitRawValue = value;
            }
        }

        public long hitValue
        {
            get
            {
                return _hitValue;
            }
            set
            {
                _hitValue = value;
            }
        }

        public int skillEffectRawType
        {
            get
            {
                return _skillEffectRawType;
            }
            set
            {
                _skillEffectRawType = value;
            }
        }

        public int skillEffectType
        {
            get
            {
                return _skillEffectType;
            }
            set
            {
                _skillEffectType = value;
            }
        }

        public float casterFury
        {
            get
            {
                return 0f;
            }
        }

        public float targetFury
        {
            get
            {
                return 0f;
            }
        }

        public bool causeTargetDead
        {
            get
            {
                return _causeTargetDead;
            }
        }

        public bool increaseDamage
        {
            get
            {
                return _increaseDamage;
            }
        }

        public bool reduceDamage
        {
            get
            {
                return _reduceDamage;
            }
        }

        public int extraMark
        {
            get
            {
                // The mask is built from the computed flags, so it is meaningful only after
                // CaculateAll; MISS and CRITICLE are never set because isHit is always true and
                // isCritical always false, and DEAD is added whether or not the target was immune.
                int mark = 0;
                if (isImmune)
                {
                    mark |= TargetEffectExtraType.IMMUNE;
                }
                else
                {
                    if (!isHit)
                    {
                        mark |= TargetEffectExtraType.MISS;
                    }
                    else
                    {
                        if (isCritical)
                        {
                            mark |= TargetEffectExtraType.CRITICLE;
                        }
                        if (increaseDamage)
                        {
                            mark |= TargetEffectExtraType.INCREASE_DAMAGE;
                        }
                        if (reduceDamage)
                        {
                            mark |= TargetEffectExtraType.REDUCE_DAMAGE;
                        }
                    }
                }
                if (causeTargetDead)
                {
                    mark |= TargetEffectExtraType.DEAD;
                }
                return mark;
            }
        }

        public override LogType logType
        {
            get
            {
                return LogType.BUFF_HIT;
            }
        }
    }
}
