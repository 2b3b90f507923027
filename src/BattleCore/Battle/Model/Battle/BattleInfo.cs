/*
 * Holds one battle between two teams: the hero data per side, the result, the remaining time, the
 * parsed MemberInfo objects, and an ordered log of casts, hits, buffs and summons. After
 * construction, Setup must run once the leaders' scene objects exist, since it fills in the leader
 * ids, team facing directions and battle center that parsing reads. ParseNext or ParseToList then
 * turn each BaseHeroInfo into a MemberInfo with attributes, skills and AI. ToProto folds the log
 * into a pb.instance_battle record, which the proto property caches.
 */
using System;
using System.Collections.Generic;

using Interface.Base;
using UnityEngine;

namespace Battle
{
	public class BattleInfo : EventDispatcher
	{
		private int _battleResult;
		private BattleLoseType _battleLoseType;	//失败的原因
		private BattleType _battleType;
		private BattleControllType _battleControllType;
		private float _battleRestTime;
		
		/// <summary>
		/// Side-indexed: slot 0 is left null, and slots 1 and 2 hold the two teams.
		/// </summary>
		private BaseHeroInfo[][] _teamInfos;
		
		private long[] _leaderIds;//索引0 保留不使用
		private int _currentSide;
		private int _currentIndex;
		/// <summary>
		/// Filled by Setup with every team member keyed by id; a duplicate id makes Dictionary.Add
		/// throw.
		/// </summary>
		private Dictionary<long, BaseHeroInfo> _baseInfos;

		private Dictionary<long, MemberInfo> _memberInfos;

		private Vector3[] _dirs;
		private Vector3 _battleCenter;

		private bool _allReady;

		//战斗过程保存
		private List<LogInfo> _logs;
		private pb.instance_battle _proto;

		public BattleInfo (BattleType type, BaseHeroInfo[] team1, BaseHeroInfo[] team2)
		{
			_battleType = type;
			//索引0 保留不使用
			_teamInfos = new BaseHeroInfo[][]{null, team1, team2};
			// -1 marks no result yet; ToProto treats only 1 as team 1 winning.
			_battleResult = -1;
			_battleLoseType = BattleLoseType.NONE;
			// The battle starts with 90 remaining unless a caller overwrites battleRestTime.
			_battleRestTime = 90f;
		
			_logs = new List<LogInfo>();
			
			_baseInfos = new Dictionary<long, BaseHeroInfo>();
			_memberInfos = new Dictionary<long, MemberInfo>();
		}
		
		public void Setup ()
		{
			_currentSide = BattleSide.TEAM1;
			_currentIndex = 0;
			
			//索引0 保留不使用
			_leaderIds = new long[]{0, _teamInfos[BattleSide.TEAM1][0].id, _teamInfos[BattleSide.TEAM2][0].id};
			
			//索引0 保留不使用
			foreach (BaseHeroInfo[] teamInfo in _teamInfos)
			{
				if(teamInfo != null)
				{
					foreach(BaseHeroInfo baseInfo in teamInfo)
						_baseInfos.Add(baseInfo.id, baseInfo);
				}
			}
			
			// Leaders are looked up by their id as a string, so objects with those names must
			// already be in the scene, or Find returns null and this line throws.
			Vector3 pos1 = GameObject.Find(_leaderIds[1].ToString()).transform.position;
			Vector3 pos2 = GameObject.Find(_leaderIds[2].ToString()).transform.position;
			Vector3 dir1 = (pos2 - pos1).normalized;
			// The direction from leader 1 to leader 2 has its vertical part zeroed after
			// normalizing. Team 2 faces the opposite way, and slot 0 holds zero to keep side
			// indexing.
			dir1.y = 0;
			Vector3 dir2 = -dir1;
			_dirs = new Vector3[]{Vector3.zero, dir1, dir2};
			// The midpoint of the two leaders; for example, (0,0,0) and (10,0,4) give (5,0,2).
			_battleCenter = (pos1 + pos2) / 2;
		}

		public int battleResult
		{
			get
			{
				return _battleResult;
			}
			set
			{
				_battleResult = value;
			}
		}

		public BattleLoseType battleLoseType
		{
			get
			{
				return _battleLoseType;
			}
			set
			{
				_battleLoseType = value;
			}
		}
		
		/**
		 * 战斗类型
		 * */
		public BattleType battleType
		{
			get
			{
				return _battleType;
			}
		}

		/**
		 * 控制权
		 * */
		public BattleControllType battleControllType
		{
			get
			{
				// PVP battles always report AUTO, whatever was set.
				return _battleType == BattleType.PVP ? BattleControllType.AUTO : _battleControllType;
			}
			set
			{
				_battleControllType = value;
			}
		}

		/**
		 * 战斗持续时间
		 * */
		public float battleRestTime
		{
			get
			{
				return _battleRestTime;
			}
			set
			{
				_battleRestTime = value;
			}
		}

		public Vector3[] dirs
		{
			get
			{
				return _dirs;
			}
		}

		public Vector3 battleCenter
		{
			set
			{
				_battleCenter = value;
			}
			get
			{
				return _battleCenter;
			}
		}

		public Dictionary<long, MemberInfo> memberInfos
		{
			get
			{
				return _memberInfos;
			}
		}

		public void AddMemberInfo (MemberInfo memberInfo)
		{
			// Keyed by member id, so adding a second info with the same id replaces the first.
			_memberInfos[memberInfo.id] = memberInfo;
		}

		public bool allReady
		{
			get
			{
				return _allReady;
			}
			set
			{
				// Only a real change dispatches "all_ready_change"; setting the same value again
				// is silent.
				if(_allReady != value)
				{
					_allReady = value;
					DispatchEvent(new BattleInfoEvent("all_ready_change", null));
				}
			}
		}

		public BaseHeroInfo[] GetTeamInfo (int side)
		{
			return _teamInfos[side];
		}
		
		public List<LogInfo> logs
		{
			get
			{
				return _logs;
			}
		}

		public void AddLog (LogInfo log)
		{
			_logs.Add(log);
		}
		
		public SkillHitInfo FindLastHitInfo (MemberInfo caster, MemberInfo target, int skillId)
		{
			SkillHitInfo hitInfo = null;
			// Scans from newest to oldest, so the most recent hit matching caster, target and
			// skill template wins; the result is null when none matches.
			for(int i = _logs.Count - 1; i >= 0; i--)
			{
				if(_logs[i].logType == LogType.HIT)
				{
					SkillHitInfo sinfo = _logs[i] as SkillHitInfo;
					if(sinfo.caster == caster && sinfo.target == target && sinfo.skillInfo.templateId == skillId)
					{
						hitInfo = sinfo;
						break;
					}
				}
			}
			return hitInfo;
		}

		/**
		 * 解析下一个BaseHeroInfo
		 * */
		public MemberInfo ParseNext ()
		{
			MemberInfo memberInfo = null;
			// Moves to the next side when the current team is used up. For example, with a
			// three-member team 1, the fourth call starts at index 0 of team 2.
			if(_currentIndex >= _teamInfos[_currentSide].Length)
			{
				_currentIndex = 0;
				_currentSide ++;
			}
			
			// The first call after the last member of team 2 returns null, which tells the caller
			// that parsing is finished.
			if(_currentSide < _teamInfos.Length)
			{
				memberInfo = ParseBaseInfo(_teamInfos[_currentSide][_currentIndex], _leaderIds[_currentSide], _currentSide);
				_currentIndex ++;
			}
			return memberInfo;
		}

		/**
		 * 解析全部BaseHeroInfo
		 * */
		public List<MemberInfo> ParseToList ()
		{
			List<MemberInfo> list = new List<MemberInfo>();
			// Starts at 1 to skip the unused slot 0, and it does not touch the ParseNext cursor.
			for(int i = 1; i < _teamInfos.Length; i ++)
			{
				foreach(BaseHeroInfo baseInfo in _teamInfos[i])
				{
					MemberInfo memberInfo = ParseBaseInfo(baseInfo, _leaderIds[i],  i);
					list.Add(memberInfo);
				}
			}
			
			return list;
		}

		public MemberInfo ParseBaseInfo (BaseHeroInfo baseInfo, long leaderId, int side)
		{
			// Only HeroInfo and MonsterInfo are accepted; any other type logs an error and gives
			// null. Both branches read _dirs, so Setup must have run.
			if(baseInfo is HeroInfo)
			{
				return ParseHero(baseInfo as HeroInfo, leaderId, side, _dirs[side]);
			}
			else if(baseInfo is MonsterInfo)
			{
				return ParseMonster(baseInfo as MonsterInfo, leaderId, side, _dirs[side]);
			}
			DebugUtil.LogError("Unacceptable BaseHeroInfo Type, The Allowing Type Should Be HeroInfo Or MonsterInfo");
			return null;
		}
		
		public MemberInfo ParseHero (HeroInfo heroInfo, long leaderId, int side, Vector3 dir)
		{
			GameObject gameObject = GameObject.Find(heroInfo.id.ToString());
			
			MemberInfo memberInfo = new MemberInfo(this);//引用外部,必要时使用
			
			memberInfo.id = heroInfo.id;
			memberInfo.name = heroInfo.name;
			memberInfo.currentModelId = memberInfo.originModelId = heroInfo.modelId;
			memberInfo.leaderId = leaderId;
			memberInfo.side = side;
			memberInfo.dir = dir;
            memberInfo.level = heroInfo.level;
			// Template distances are scaled down by 10000, so 15000 becomes 1.5.
			memberInfo.attackDistance = heroInfo.heroTemplate.attack_distance / 10000f;
            memberInfo.stand = heroInfo.heroTemplate.position;

			HeroTypeInfo typeInfo = new HeroTypeInfo(heroInfo);
			memberInfo.typeInfo = typeInfo;
			
			// Each member starts with the pool's normal AI as both its origin and its current AI.
			IMemberAIInfo aiInfo = Singleton<BattlePool>.inst.GetNormalAIInfo();
			memberInfo.originAiInfo = aiInfo;
			memberInfo.currentAIInfo = memberInfo.originAiInfo;
			
			
			MemberAttribute attribute = new MemberAttribute(heroInfo.heroTemplate.category);
			BattleAttribute baseAttribute = heroInfo.battleAttribute.Clone();

			// Move speed gets +4 and attack speed +100 on top of the source values; for example,
			// attack speed 50 becomes 150.
			baseAttribute.move_speed += 4f;
			baseAttribute.attack_speed += 100f;

            attribute.baseAttribute = baseAttribute;
			memberInfo.attribute = attribute;
			
			memberInfo.hp = heroInfo.currentHp;
			memberInfo.fury = heroInfo.currentFury;
			memberInfo.lifeState = heroInfo.live == true ? LifeState.LIVE : LifeState.DEAD;
			// lifeCycle mirrors lifeState at creation: it is true only for a live member.
			memberInfo.lifeCycle = memberInfo.lifeState == LifeState.LIVE ? true : false;
			
			foreach(HeroSkillInfo skill in heroInfo.skillMap.Values)
			{
				// Only opened, non-null skills are added. Passive ones go to the passive set and
				// the rest to the active set, keyed by type, so a later skill of the same type
				// replaces an earlier one.
				if(skill != null && skill.isOpen)
				{
					ISkillInfo skillInfo = skill.skillInfo;
					
					if(skillInfo.actionType == SkillActionType.NEGATIVE)
						memberInfo.skillInfo.AddSkill((INegativeSkillInfo)(skillInfo as NegativeSkillInfo), false);
					else
						memberInfo.skillInfo.AddSkill((IActiveSkillInfo)(skillInfo as ActiveSkillInfo), false);
				}
			}
			// Skills were added with dispatch off, so listeners get a single "add_skill" event
			// with null info for the whole set.
			memberInfo.skillInfo.DispatchEvent(new MemberSkillEvent("add_skill", null));
			
			memberInfo.loopInfo = new SkillLoopInfo();
			// The loop is parsed from the template's action sequence together with the active
			// skill types just added, so it must come after skill loading.
			memberInfo.loopInfo.Parse(heroInfo.heroTemplate.action_sequence, memberInfo.skillInfo.GetActiveSkillTypes().ToArray());

            // allReadyDelay is true when any active skill's template id appears in
            // BattleBasic.IN_BATTTLE_SKILLS.
            memberInfo.allReadyDelay = (memberInfo.skillInfo.GetActiveSkills().Find((IActiveSkillInfo skillInfo)=>{
                return Array.IndexOf(BattleBasic.IN_BATTTLE_SKILLS, skillInfo.templateId) != -1;
            }) != null);
			return memberInfo;
		}
		
		public MemberInfo ParseMonster (MonsterInfo monsterInfo, long leaderId, int side, Vector3 dir)
		{
			GameObject gameObject = GameObject.Find(monsterInfo.id.ToString());
			
			MemberInfo memberInfo = new MemberInfo(this);//引用外部,必要时使用
			
			memberInfo.id = monsterInfo.id;
			memberInfo.name = monsterInfo.name;
			memberInfo.currentModelId = memberInfo.originModelId = monsterInfo.modelId;
			memberInfo.leaderId = leaderId;
			memberInfo.side = side;
			memberInfo.dir = dir;
			memberInfo.level = monsterInfo.monsterTemplate.level;
            memberInfo.attackDistance = monsterInfo.monsterTemplate.attack_distance / 10000f;
			// Monsters get -1 for stand, while heroes take their template position.
			memberInfo.stand = -1;
			
			MonsterTypeInfo typeInfo = new MonsterTypeInfo(monsterInfo);
			memberInfo.typeInfo = typeInfo;
			
			IMemberAIInfo aiInfo = Singleton<BattlePool>.inst.GetNormalAIInfo();
			memberInfo.originAiInfo = aiInfo;
			memberInfo.currentAIInfo = memberInfo.originAiInfo;
			
			
			MemberAttribute attribute = new MemberAttribute(monsterInfo.monsterTemplate.category);
			BattleAttribute baseAttribute = monsterInfo.battleAttribute.Clone();
			
			// Monsters get the same +4 move speed and +100 attack speed bonus as heroes.
			baseAttribute.move_speed += 4f;
			baseAttribute.attack_speed += 100f;
			
			attribute.baseAttribute = baseAttribute;
			memberInfo.attribute = attribute;
			
			memberInfo.hp = monsterInfo.currentHp;
			memberInfo.fury = monsterInfo.currentFury;
			memberInfo.lifeState = monsterInfo.live == true ? LifeState.LIVE : LifeState.DEAD;
			memberInfo.lifeCycle = memberInfo.lifeState == LifeState.LIVE ? true : false;
			
			List<ISkillInfo> skillInfos = monsterInfo.skills;
			foreach(ISkillInfo skillInfo in skillInfos)
			{
				if(skillInfo.actionType == SkillActionType.NEGATIVE)
					memberInfo.skillInfo.AddSkill(skillInfo as INegativeSkillInfo, false);
				else
					memberInfo.skillInfo.AddSkill(skillInfo as IActiveSkillInfo, false);
			}
			memberInfo.skillInfo.DispatchEvent(new MemberSkillEvent("add_skill", null));
			
			// Monsters reuse the loop from monsterInfo instead of parsing one from a template
			// action sequence.
			memberInfo.loopInfo = monsterInfo.loopInfo;
            memberInfo.allReadyDelay = (memberInfo.skillInfo.GetActiveSkills().Find((IActiveSkillInfo skillInfo)=>{
                return Array.IndexOf(BattleBasic.IN_BATTTLE_SKILLS, skillInfo.templateId) != -1;
            }) != null);
			
			return memberInfo;
		}
		
		public pb.instance_battle proto
		{
			get
			{
				// Built on first access and then cached, so logs added later are not reflected;
				// ToProto builds a fresh record.
				if(_proto == null)
				{
					_proto = ToProto();
				}
				return _proto;
			}
		}
		
		public pb.instance_battle ToProto ()
		{
			// Cast entries wait in temp so that later hit, fury, buff, summon and drain logs can
			// attach to them. They move to battleData when the next log is a cast or the log ends.
			// Buff hits and buff fury go straight to battleData, so they can come before earlier
			// pending skill entries.
			pb.instance_battle battle = new pb.instance_battle();
			
			List<pb.battle_info> battleData = battle.battle_data;
			List<pb.battle_info> temp = new List<pb.battle_info>();
			for(int i = 0; i < _logs.Count; i ++)
			{
				switch(_logs[i].logType)
				{
				case LogType.CAST:
				{
					SkillCastInfo castInfo = _logs[i] as SkillCastInfo;
					
					pb.battle_info info = new pb.battle_info();
					// Seconds are stored in hundredths and truncated, so 12.345 becomes 1234.
					info.timestamp = (int)(castInfo.timeStamp * 100);
					info.object_id = castInfo.caster.id;
					info.action_type = pb.battle_type.SKILL;
					info.action_id = castInfo.skillInfo.templateId;
					
					temp.Add(info);
					break;
				}
				case LogType.HIT:
				{
					SkillHitInfo hitInfo = _logs[i] as SkillHitInfo;
					
					// Effects attach to the first pending entry with the same skill template and
					// caster; if none is pending, this log adds nothing.
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == hitInfo.skillInfo.templateId && each.object_id == hitInfo.caster.id;});
					if(info != null)
					{
						// Effects are grouped per target, and a target entry is created on that
						// target's first effect.
						pb.target_effect targetEffect = info.target_list.Find((pb.target_effect each)=>{return each.object_id == hitInfo.target.id;});
						if(targetEffect == null)
						{
							targetEffect = new pb.target_effect();
							targetEffect.object_id = hitInfo.target.id;
							info.target_list.Add(targetEffect);
						}
						
						pb.effect_info effectInfo = new pb.effect_info();
						effectInfo.effect_type = hitInfo.skillEffectType;
						// The magnitude is stored without its sign, so a hitValue of -250 is
						// written as 250.
						effectInfo.effect_value = (int)UnityEngine.Mathf.Abs((float)hitInfo.hitValue);
						effectInfo.effect_extra = hitInfo.extraMark;
						targetEffect.effect_list.Add(effectInfo);
					}
					
					break;
				}
				case LogType.FURY:
				{
					SkillFuryInfo furyInfo = _logs[i] as SkillFuryInfo;
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == furyInfo.skillInfo.templateId && each.object_id == furyInfo.caster.id;});

					if(info != null)
					{
						pb.target_effect targetEffect = info.target_list.Find((pb.target_effect each)=>{return each.object_id == furyInfo.target.id;});
						if(targetEffect == null)
						{
							targetEffect = new pb.target_effect();
							targetEffect.object_id = furyInfo.target.id;
							info.target_list.Add(targetEffect);
						}
						
						pb.effect_info effectInfo = new pb.effect_info();
						effectInfo.effect_type = pb.skill_effect_type.FURY;
						effectInfo.effect_value = (int)UnityEngine.Mathf.Abs((float)furyInfo.hitValue);
						effectInfo.effect_extra = furyInfo.extraMark;
						targetEffect.effect_list.Add(effectInfo);
					}
					
					break;
				}
				case LogType.BUFF:
				{
					SkillBuffInfo buffInfo = _logs[i] as SkillBuffInfo;
					
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == buffInfo.skillInfo.templateId && each.object_id == buffInfo.caster.id;});
					if(info != null)
					{
						pb.target_effect targetEffect = info.target_list.Find((pb.target_effect each)=>{return each.object_id == buffInfo.target.id;});
						if(targetEffect == null)
						{
							targetEffect = new pb.target_effect();
							targetEffect.object_id = buffInfo.target.id;
							info.target_list.Add(targetEffect);
						}
						
						pb.effect_info effectInfo = new pb.effect_info();
						effectInfo.effect_type = pb.skill_effect_type.BUFF;
						// For buffs, the value carries the buff id rather than an amount.
						effectInfo.effect_value = buffInfo.buffTemplate.buff_id;
						effectInfo.effect_extra = buffInfo.extraMark;
						targetEffect.effect_list.Add(effectInfo);
					}
					
					break;
				}
				case LogType.BUFF_HIT:
				{
					BuffHitInfo hitInfo = _logs[i] as BuffHitInfo;
					
					// Buff-driven hits form their own BUFF entry with a single target and effect,
					// rather than joining a skill entry.
					pb.battle_info info = new pb.battle_info();
					info.timestamp = (int)(hitInfo.timeStamp * 100);
					info.object_id = hitInfo.caster.id;
					info.action_type = pb.battle_type.BUFF;
					info.action_id = hitInfo.buffInfo.buffTemplate.buff_id;

					pb.effect_info effectInfo = new pb.effect_info();
					effectInfo.effect_type = hitInfo.skillEffectType;
					effectInfo.effect_value = (int)UnityEngine.Mathf.Abs((float)hitInfo.hitValue);
					effectInfo.effect_extra = hitInfo.extraMark;
					
					pb.target_effect targetEffect = new pb.target_effect();
					targetEffect.object_id = hitInfo.target.id;
					targetEffect.effect_list.Add(effectInfo);
					info.target_list.Add(targetEffect);
					
					battleData.Add(info);
					break;
				}
				case LogType.BUFF_FURY:
				{
					BuffFuryInfo furyInfo = _logs[i] as BuffFuryInfo;
					
					pb.battle_info info = new pb.battle_info();
					info.timestamp = (int)(furyInfo.timeStamp * 100);
					info.object_id = furyInfo.caster.id;
					info.action_type = pb.battle_type.BUFF;
					info.action_id = furyInfo.buffInfo.buffTemplate.buff_id;

					pb.effect_info effectInfo = new pb.effect_info();
					effectInfo.effect_type = pb.skill_effect_type.FURY;
					effectInfo.effect_value = (int)UnityEngine.Mathf.Abs((float)furyInfo.hitValue);
					effectInfo.effect_extra = furyInfo.extraMark;
					
					pb.target_effect targetEffect = new pb.target_effect();
					targetEffect.object_id = furyInfo.target.id;
					targetEffect.effect_list.Add(effectInfo);
					info.target_list.Add(targetEffect);
					
					battleData.Add(info);
					break;
				}
				case LogType.SUMMON:
				{
					SkillSummonInfo summonInfo = _logs[i] as SkillSummonInfo;
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == summonInfo.skillInfo.templateId && each.object_id == summonInfo.caster.id;});
					
					if(info != null)
					{
						// Summons are recorded under the caster's own target entry, with the
						// summoned object's id as the value.
						pb.target_effect targetEffect = info.target_list.Find((pb.target_effect each)=>{return each.object_id == summonInfo.caster.id;});
						if(targetEffect == null)
						{
							targetEffect = new pb.target_effect();
							targetEffect.object_id = summonInfo.caster.id;
							info.target_list.Add(targetEffect);
						}

						pb.effect_info effectInfo = new pb.effect_info();
						effectInfo.effect_type = pb.skill_effect_type.SUMMON;
						effectInfo.effect_value = summonInfo.summonObjectId;
						effectInfo.effect_extra = 0;
						targetEffect.effect_list.Add(effectInfo);
					}
					break;
				}
				case LogType.HIT_DRAINS:
				{
					SkillDrainsInfo drainsInfo = _logs[i] as SkillDrainsInfo;
					
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == drainsInfo.skillInfo.templateId && each.object_id == drainsInfo.caster.id;});
					if(info != null)
					{
						pb.target_effect targetEffect = info.target_list.Find((pb.target_effect each)=>{return each.object_id == drainsInfo.target.id;});
						if(targetEffect == null)
						{
							targetEffect = new pb.target_effect();
							targetEffect.object_id = drainsInfo.target.id;
							info.target_list.Add(targetEffect);
						}
						
						pb.effect_info effectInfo = new pb.effect_info();
						effectInfo.effect_type = pb.skill_effect_type.HIT_DRAINS;
						effectInfo.effect_value = (int)UnityEngine.Mathf.Abs((float)drainsInfo.hitValue);
						effectInfo.effect_extra = drainsInfo.extraMark;
						targetEffect.effect_list.Add(effectInfo);
					}
					break;
				}
				}
				
				// On the last log, every pending entry is flushed in buffer order.
				if(i >= _logs.Count - 1)
				{
					battleData.AddRange(temp);
					temp.Clear();
					continue;
				}
				
				LogType nextLogType = _logs[i + 1].logType;
				
				// Before the next cast is handled, the pending entry for that same skill and
				// caster is moved out, so the new cast starts a fresh entry; entries for other
				// casts stay pending.
				if(nextLogType == LogType.CAST)
				{
					SkillCastInfo nextCastInfo = _logs[i + 1] as SkillCastInfo;
					pb.battle_info info = temp.Find((pb.battle_info each)=>{return each.action_type == pb.battle_type.SKILL && each.action_id == nextCastInfo.skillInfo.templateId && each.object_id == nextCastInfo.caster.id;});
					if(info != null)
					{
						battleData.Add(info);
						temp.Remove(info);
					}
				}
			}
			
			for(int i = battleData.Count - 1; i >= 0; i --)
			{
				// pag_sequence is each entry's final position in battleData.
				battleData[i].pag_sequence = i;
			}

			//计入info_list
			List<pb.object_info> infoList = battle.info_list;
			
			// Only a result of 1 selects team 1; any other value, including the initial -1,
			// reports team 2's members.
			int side = _battleResult == 1 ? BattleSide.TEAM1 : BattleSide.TEAM2;
			BaseHeroInfo[] team = _teamInfos[side];
			foreach(BaseHeroInfo baseInfo in team)
			{
				pb.object_info objectInfo = new pb.object_info();
				objectInfo.object_id = baseInfo.id;
				// Hp and fury are read from the BaseHeroInfo objects, not from the MemberInfo
				// objects used during the fight.
				objectInfo.current_hp = baseInfo.currentHp;
				objectInfo.current_fury = baseInfo.currentFury;
				infoList.Add(objectInfo);
			}
			
			return battle;
		}
	}
}
