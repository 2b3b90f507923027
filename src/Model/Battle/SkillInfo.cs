/*
 * Holds one skill's descriptive data and turns its effect string into typed SkillEffect objects.
 * The constructor copies descriptor fields; UpdateData, or assigning effect directly, sets the
 * effect text and rebuilds the effect list. The Find methods then filter that list by effect type
 * and by the side each effect was listed under, with side 3 reserved for the self queries. Every
 * query reads the parsed list, so none works before an effect string has been assigned.
 */
using System;
using System.Collections.Generic;
namespace Battle
{
    /// <summary>
    ///     技能信息
    /// </summary>
    public class SkillInfo : ISkillInfo
    {
        private int _templateId;

        private string _name;

        private int _icon;

        private string _description;

        private string _effectDescription;

        private int _type;

        private int _actionType;

        private int _level;

        private int _hitType;

        private string _effect;
        private List<SkillEffect> _effects;

        /// <summary>
        /// Only descriptor fields are set here; level and effects stay unset until UpdateData runs.
        /// </summary>
        public SkillInfo(SkillDescript descript)
        {
            templateId = descript.skill_id;
            type = descript.skill_type;
            name = descript.name;
            icon = descript.icon;
            actionType = descript.action_type;
            description = descript.description;
            effectDescription = descript.effect_desc;
            hitType = descript.effect_type;
        }

        /// <summary>
        /// Attaches per-level data: the level plus the effect string, whose parse replaces any
        /// previous effect list.
        /// </summary>
        public void UpdateData(SkillData data)
        {
            level = data.skill_lv;
            effect = data.skill_effect;
            ParseEffect(effect);
        }

        #region ISkillInfo interface
        /// <summary>
        ///     技能id 检索
        /// </summary>
        /// <value>技能id检索</value>
        public int templateId
        {
            get
            {
                return _templateId;
            }
            set
            {
                _templateId = value;
            }
        }

        /// <summary>
        ///     技能名称
        /// </summary>
        /// <value>技能名称</value>
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        ///     技能图标
        /// </summary>
        /// <value>技能图标</value>
        public int icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }

        /// <summary>
        ///     技能描述
        /// </summary>
        /// <value>技能描述</value>
        public string description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        ///     技能效果描述
        /// </summary>
        /// <value>技能效果描述</value>
        public string effectDescription
        {
            get
            {
                return _effectDescription;
            }
            set
            {
                _effectDescription = value;
            }
        }

        /// <summary>
        ///     技能类型   1：主动技能 2：被动技能 3：怒气技能
        /// </summary>
        /// <value>技能类型</value>
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        /// <summary>
        ///     动作类型
        /// </summary>
        /// <value>动作类型</value>
        public int actionType
        {
            get
            {
                return _actionType;
            }
            set
            {
                _actionType = value;
            }
        }

        /// <summary>
        ///     技能等级
        /// </summary>
        /// <value>技能等级</value>
        public int level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        /// <summary>
        ///     对目标造成效果类型（物理伤害、魔法伤害、治愈效果）
        /// </summary>
        /// <value>技能命中的类型</value>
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

        /// <summary>
        ///     技能效果原始字符串（未解析）
        /// </summary>
        /// <value>技能技能效果原始字符串（未解析）</value>
        public string effect
        {
            get
            {
                return _effect;
            }
            set
            {
                _effect = value;
                // Each assignment rebuilds _effects from scratch, discarding the effects parsed
                // from the previous string.
                ParseEffect(_effect);
            }
        }
        #endregion

        /// <summary>
        /// Matches on type alone and ignores side; with no types passed it returns an empty list.
        /// Example: FindAllEffect(BUFF, SUMMON) returns both kinds in list order.
        /// </summary>
        public List<SkillEffect> FindAllEffect(params int[] types)
        {
            return _effects.FindAll(skillEffect => Array.IndexOf(types, skillEffect.type) != -1);
        }
        /// <summary>
        /// Returns effects of the given types listed under exactly this side. Side 3 entries are
        /// always excluded, so asking for side 3 returns an empty list; those entries are reached
        /// through FindSelfEffect.
        /// </summary>
        public List<SkillEffect> FindEffect(int[] types, int side)
        {
            return _effects.FindAll(delegate (SkillEffect skillEffect)
            {
                if ((Array.IndexOf(types, skillEffect.type) != -1) && (skillEffect.side != 3) && (skillEffect.side == side))
                {
                    return true;
                }
                return false;
            });
        }
        public List<SkillEffect> FindEffect(int type, int side)
        {
            return FindEffect(new int[] { type }, side);
        }
        /// <summary>
        /// For the same types, the complement of FindNotSelfEffect: only entries whose side is 3.
        /// </summary>
        public List<SkillEffect> FindSelfEffect(params int[] types)
        {
            return _effects.FindAll(delegate (SkillEffect skillEffect)
            {
                if ((Array.IndexOf(types, skillEffect.type) != -1) && skillEffect.side == 3)
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Effects of the given types under any side except 3.
        /// </summary>
        public List<SkillEffect> FindNotSelfEffect(params int[] types)
        {
            return _effects.FindAll(delegate (SkillEffect skillEffect)
            {
                if ((Array.IndexOf(types, skillEffect.type) != -1) && skillEffect.side != 3)
                {
                    return true;
                }
                return false;
            });
        }
        /// <summary>
        /// Effect text nests three levels: a list of side groups, each holding a side number and
        /// its effect list, and each effect a list of string fields headed by a keyword. Example: a
        /// group with side 1 holding a four-field damage entry yields one SkillDamageEffect tagged
        /// with side 1.
        /// </summary>
        private void ParseEffect(string effect)
        {
            // A fresh list is created on every call, so effects never pile up across reparses.
            _effects = new List<SkillEffect>();
            List<object> effectList = TemplateUtil.ParseFiledToObject(effect, 1);
            foreach (object effectWithSides in effectList)
            {
                List<object> effectWithSidesList = TemplateUtil.ParseFiledToObject(effectWithSides.ToString(), 1);
                // The first field of a group is its side number and the second is its list of
                // effects.
                int side = int.Parse(effectWithSidesList[0].ToString());
                string effects = effectWithSidesList[1].ToString();
                List<object> effectsList = TemplateUtil.ParseFiledToObject(effects, 1);
                foreach (object e in effectsList)
                {
                    SkillEffect skillEffect = null;
                    try
                    {
                        // Fields are converted with 'as string', so any field that was parsed into
                        // a nested list becomes null here.
                        List<string> info = TemplateUtil.ParseFiledToObject(e as string, 1).ConvertAll<string>(o => o as string);
                        // An unknown keyword matches no case and leaves skillEffect null, so the
                        // entry is dropped without error.
                        switch (info[0])
                        {
                            case "damage":
                                SkillDamageEffect damageEffect = new SkillDamageEffect();
                                // A four-field damage entry has no formula column, so formula 0 is
                                // assumed and the later fields shift left by one; longer entries
                                // read the formula from field 1. Example: fields damage,120,1,5000
                                // give damageNumbers 120, attackNumbers 1 and damagePercent 0.5.
                                if (info.Count == 4)
                                {
                                    damageEffect.damageFomula = 0;
                                    damageEffect.damageNumbers = float.Parse(info[1]);
                                    damageEffect.attackNumbers = float.Parse(info[2]);
                                    damageEffect.damagePercent = float.Parse(info[3]) / 10000f;
                                }
                                else
                                {
                                    damageEffect.damageFomula = int.Parse(info[1]);
                                    damageEffect.damageNumbers = float.Parse(info[2]);
                                    damageEffect.attackNumbers = float.Parse(info[3]);
                                    damageEffect.damagePercent = float.Parse(info[4]) / 10000f;
                                }
                                skillEffect = damageEffect;
                                break;
                            case "heal":
                                // Percent columns throughout are integers scaled by 10000, so 2500
                                // becomes 0.25.
                                skillEffect = new SkillHealEffect { healNumbers = float.Parse(info[1]), healPercent = float.Parse(info[2]) / 10000f };
                                break;
                            case "add_buff":
                                // The buff template key joins the two fields with an underscore,
                                // so fields 1001 and 3 look up template 1001_3.
                                skillEffect = new SkillBuffEffect { buffTemplate = TemplateProxy.GetTemplate<BuffTemplate>(info[1] + "_" + info[2]), buffPercent = float.Parse(info[3]) / 10000f };
                                break;
                            case "condition":
                                // The field is parsed two levels deep into a condition list and a
                                // trigger list; the first element of each is its type and GetRange
                                // keeps the rest, so [2,50] gives conditionType 2 and conditionRaw
                                // [50].
                                List<object> condList = TemplateUtil.ParseFiledToObject(info[1], 2);
                                List<object> condition = condList[0] as List<object>;
                                List<object> trigger = condList[1] as List<object>;
                                skillEffect = new SkillConditionEffect
                                {
                                    conditionType = int.Parse(condition[0].ToString()),
                                    conditionRaw = condition.GetRange(1, condition.Count - 1),
                                    triggerType = int.Parse(trigger[0].ToString()),
                                    triggerRaw = trigger.GetRange(1, trigger.Count - 1)
                                };
                                break;
                            case "change_attribute":
                                skillEffect = new SkillChangeAttributeEffect { attributeRaw = info[1] };
                                break;
                            case "current_fury":
                                skillEffect = new SkillFuryEffect { furyNumbers = float.Parse(info[1]) };
                                break;
                            case "summon":
                                SkillSummonEffect summonEffect = new SkillSummonEffect();
                                summonEffect.summonType = int.Parse(info[1]);
                                // Summon duration is scaled by 1000, so 5000 becomes 5; summonType
                                // must be set before ParseSummonDetail because it selects how the
                                // last field is read.
                                summonEffect.summonTime = int.Parse(info[2]) / 1000f;
                                summonEffect.ParseSummonDetail(info[3].ToString());
                                skillEffect = summonEffect;
                                break;
                            case "extra_effect":
                                // Parsed the same way as condition, but stored as a
                                // SkillExtraEffect.
                                List<object> extraList = TemplateUtil.ParseFiledToObject(info[1], 2);
                                List<object> extraCond = extraList[0] as List<object>;
                                List<object> extraTrigger = extraList[1] as List<object>;
                                skillEffect = new SkillExtraEffect
                                {
                                    conditionType = int.Parse(extraCond[0].ToString()),
                                    conditionRaw = extraCond.GetRange(1, extraCond.Count - 1),
                                    triggerType = int.Parse(extraTrigger[0].ToString()),
                                    triggerRaw = extraTrigger.GetRange(1, extraTrigger.Count - 1)
                                };
                                break;
                            case "drains":
                                skillEffect = new SkillDrainsEffect
                                {
                                    percent = float.Parse(info[1]) / 10000f,
                                    numbers = float.Parse(info[2])
                                };
                                break;
                        }
                    }
                    catch (Exception e1)
                    {
                        // A malformed entry, such as a missing field or a bad number, is rethrown
                        // unless Env.type is 1; in that case the entry is skipped and parsing goes
                        // on with the next one.
                        if (Env.type != 1)
                        {
                            throw e1;
                        }
                    }

                    // Only effects that were built are kept, each stamped with its group's side.
                    if (skillEffect != null)
                    {
                        skillEffect.side = side;
                        _effects.Add(skillEffect);
                    }
                }
            }
        }
    }
}
