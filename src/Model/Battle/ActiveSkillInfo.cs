/*
 * Builds an active skill's static data from a descriptor row and a template row, turning the
 * template's scaled integers into floats and packing its target columns into a SkillTargetInfo.
 * GetBattleLoadInfo then walks the skill's action string and its parsed effects. It lists every
 * visual effect and character model the battle must load, and descends into the skills of summoned
 * monsters and heroes. The effect queries it uses come from SkillInfo, so an effect string must
 * have been set through UpdateData or the effect setter before load info is requested.
 */
using System.Collections.Generic;
namespace Battle
{
    public class ActiveSkillInfo : SkillInfo, IActiveSkillInfo
    {
        private float _beforeRollTime;
        private float _castArea;
        private SkillTargetInfo _skillTargetInfo;
        private string _raw;
        private float _playSpeed;

        public ActiveSkillInfo(SkillDescript descript, SkillTemplate template) : base(descript)
        {
            if (template == null)
            {
                DebugUtil.LogError("skill.csv表中找不到技能" + descript.skill_id);
            }
            if (descript == null)
            {
                DebugUtil.LogError("skill_descript.csv表中找不到技能" + template.skill_id);
            }
            // Template timing and size columns are integers scaled by 10000, so a before_roll_time
            // of 5000 becomes 0.5 and a play_speed of 10000 becomes 1.
            beforeRollTime = template.before_roll_time / 10000f;
            castArea = template.cast_area / 10000f;
            SkillTargetInfo targetInfo = new SkillTargetInfo();
            targetInfo.type = template.target_type;
            targetInfo.side = template.target_side;
            // Flag columns count as true only when exactly 1; 0 or any other value gives false.
            targetInfo.containsSelf = template.target_contains_self == 1;
            targetInfo.sortType = template.target_sort_type;
            targetInfo.nums = template.target_nums;
            targetInfo.isFetch = template.target_is_fetch == 1;
            targetInfo.fetchIndex = template.target_fetch_index;
            // Every default set by the SkillTargetInfo constructor is overwritten above, so no
            // default survives.
            skillTargetInfo = targetInfo;
            raw = template.raw;
            playSpeed = template.play_speed / 10000f;
        }

        /// <summary>
        /// 获取战斗用的加载信息( LoadInfo )
        /// </summary>
        /// <returns>加载信息集合(List<LoadInfo>)</returns>
        public List<LoadInfo> GetBattleLoadInfo()
        {
            // The result follows the walk order: action-string effects first, then buff effects
            // and summon models in effect order, with each summoned active skill's own list
            // spliced in where it is met; ids are not de-duplicated.
            List<LoadInfo> loadInfos = new List<LoadInfo>();
            // Ids referenced by the unparsed action string each become an effect load entry.
            List<int> ids = Singleton<SkillActionParser>.inst.GetSkillEffectIds(raw);
            ids.ForEach((id) =>
            {
                EffectLoadInfo eff = new EffectLoadInfo();
                eff.id = id;
                loadInfos.Add(eff);
            });
            //buff技能效果
            List<SkillEffect> buffAndSummons = FindAllEffect(new int[] { SkillEffectType.BUFF, SkillEffectType.SUMMON });
            buffAndSummons.ForEach((skillEffect) =>
            {
                switch (skillEffect.type)
                {
                    case SkillEffectType.BUFF:
                        // Only the first field of the buff template's buff_effect_id column is
                        // used; a non-positive id adds nothing.
                        string buffEffecId = ((skillEffect as SkillBuffEffect).buffTemplate).buff_effect_id;
                        if (!string.IsNullOrEmpty(buffEffecId))
                        {
                            List<object> bfRawList = TemplateUtil.ParseFiledToObject(buffEffecId, 1);
                            int eid = int.Parse(bfRawList[0].ToString());
                            if (eid > 0)
                            {
                                EffectLoadInfo effInfo = new EffectLoadInfo();
                                effInfo.id = eid;
                                loadInfos.Add(effInfo);
                            }
                        }
                        break;
                    case SkillEffectType.SUMMON:
                        SkillSummonEffect summonInfo = skillEffect as SkillSummonEffect;
                        int modelId = 0;
                        string skillStr = null;
                        // Only MONSTER and PANDA summons supply a model and a skill list; any
                        // other summon type leaves modelId at 0 and skillStr null, so it adds
                        // nothing here.
                        switch (summonInfo.summonType)
                        {
                            case SkillSummonType.MONSTER:
                                // The monster template stores its model id in the pic string, so
                                // it is parsed to an int here and a non-numeric pic throws.
                                modelId = int.Parse(summonInfo.monsterTemplate.pic);
                                skillStr = summonInfo.monsterTemplate.skill_list;
                                break;
                            case SkillSummonType.PANDA:
                                modelId = summonInfo.heroTemplate.model;
                                skillStr = summonInfo.heroTemplate.skill_list;
                                break;

                        }
                        if (modelId > 0)
                        {
                            CharacterLoadInfo loadInfo = new CharacterLoadInfo();
                            loadInfo.id = modelId;
                            loadInfos.Add(loadInfo);
                        }
                        //召唤物技能
                        if (!string.IsNullOrEmpty(skillStr))
                        {
                            // Summon skill lists are parsed fresh, and each active skill among
                            // them recurses into GetBattleLoadInfo, so the loads of a summon's own
                            // summons are included too.
                            List<ISkillInfo> skillInfos = Singleton<SkillParser>.inst.ParseSkills(skillStr);
                            skillInfos.ForEach((skill) =>
                            {
                                if (skill is IActiveSkillInfo)
                                {
                                    loadInfos.AddRange((skill as IActiveSkillInfo).GetBattleLoadInfo());
                                }
                            });
                        }
                        break;
                }
            });
            return loadInfos;
        }

        /// <summary>
        ///     技能前摇
        /// </summary>
        /// <value>技能前摇</value>
        public float beforeRollTime
        {
            get
            {
                return _beforeRollTime;
            }
            set
            {
                _beforeRollTime = value;
            }
        }

        /// <summary>
        ///     施法范围
        /// </summary>
        /// <value>施法范围</value>
        public float castArea
        {
            get
            {
                return _castArea;
            }
            set
            {
                _castArea = value;
            }
        }

        /// <summary>
        ///     对攻击对象影响
        /// </summary>
        /// <value>技能攻击目标信息</value>
        public SkillTargetInfo skillTargetInfo
        {
            get
            {
                return _skillTargetInfo;
            }
            set
            {
                _skillTargetInfo = value;
            }
        }

        /// <summary>
        ///     技能效果原始字符串（未解析）
        /// </summary>
        /// <value>技能效果原始字符串（未解析）</value>
        public string raw
        {
            get
            {
                return _raw;
            }
            set
            {
                _raw = value;
            }
        }

        /// <summary>
        ///     可以让不同技能播放速度gif动画的speed不一样，默认为1
        /// </summary>
        /// <value>播放速度</value>
        public float playSpeed
        {
            get
            {
                return _playSpeed;
            }
            set
            {
                _playSpeed = value;
            }
        }

    }
}
