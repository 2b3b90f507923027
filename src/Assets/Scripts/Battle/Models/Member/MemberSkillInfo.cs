/*
 * Stores at most one active and one passive skill per type key. Adding a skill of a type already
 * held first removes the old one with a "del_skill" event. Add events can be switched off, so a
 * caller can load many skills quietly and announce them once. Removals always dispatch. The
 * getters return new lists, so callers may change them without touching the stored sets.
 */
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
	public class MemberSkillInfo : EventDispatcher
	{
		
		private Dictionary<int, IActiveSkillInfo> _activeSkills;	//主动技集合
		private Dictionary<int, INegativeSkillInfo> _negativeSkills;	//被动技集合

		public MemberSkillInfo ()
		{
			_activeSkills = new Dictionary<int, IActiveSkillInfo>();
			_negativeSkills = new Dictionary<int, INegativeSkillInfo>();
		}

		/**
		 * 增加技能
		 * 
		 * info 技能信息
		 * dispatch 是否触发增加技能事件
		 * */
		public void AddSkill (IActiveSkillInfo info, bool dispatch = true)
		{
			// Example: adding type 3 while type 3 is held dispatches "del_skill" for the old info,
			// then "add_skill" for the new one if dispatch is true.
			if(_activeSkills.ContainsKey(info.type))
				DelSkill(_activeSkills[info.type]);
			
			_activeSkills[info.type] = info;
			if(dispatch)
				DispatchEvent(new MemberSkillEvent("add_skill", info));
		}

		public void AddSkill (INegativeSkillInfo info, bool dispatch = true)
		{
			if(_negativeSkills.ContainsKey(info.type))
				DelSkill(_negativeSkills[info.type]);
			
			_negativeSkills[info.type] = info;
			if(dispatch)
				DispatchEvent(new MemberSkillEvent("add_skill", info));
		}

		/**
		 * 移除技能
		 * 
		 * info 技能信息
		 * */
		public void DelSkill (IActiveSkillInfo info)
		{
			if(_activeSkills.ContainsKey(info.type))
			{
				_activeSkills.Remove(info.type);
				DispatchEvent(new MemberSkillEvent("del_skill", info));
			}
		}

		public void DelSkill (INegativeSkillInfo info)
		{
			if(_negativeSkills.ContainsKey(info.type))
			{
				_negativeSkills.Remove(info.type);
				DispatchEvent(new MemberSkillEvent("del_skill", info));
			}
		}

		/**
		 * 得到技能
		 * 
		 * type 技能类型
		 * */
		public IActiveSkillInfo GetActiveSkill (int type)
		{
			if(_activeSkills.ContainsKey(type))
			{
				IActiveSkillInfo info = _activeSkills[type];
				return info;
			}
			// An unknown type gives null rather than throwing.
			return null;
		}

		public INegativeSkillInfo GetNegativeSkill (int type)
		{
			if(_negativeSkills.ContainsKey(type))
			{
				INegativeSkillInfo info = _negativeSkills[type];
				return info;
			}
			return null;
		}
		
		public List<int> GetActiveSkillTypes ()
		{
			return new List<int>(_activeSkills.Keys);
		}

		public List<int> GetNegativeSkillTypes ()
		{
			return new List<int>(_negativeSkills.Keys);
		}
		
		public List<IActiveSkillInfo> GetActiveSkills ()
		{
			return new List<IActiveSkillInfo>(_activeSkills.Values);
		}

		public List<INegativeSkillInfo> GetNegativeSkills ()
		{
			return new List<INegativeSkillInfo>(_negativeSkills.Values);
		}

		/**
		 * 清空技能
		 * */
		public void Clear ()
		{
			// The keys are copied first because DelSkill removes from the dictionaries, and
			// changing a dictionary while enumerating its Keys would throw.
			List<int> keys = new List<int>();
			keys.AddRange(_activeSkills.Keys);
			for(int i = keys.Count - 1; i >= 0; i--)
				DelSkill(_activeSkills[keys[i]]);

			keys.Clear();
			keys.AddRange(_negativeSkills.Keys);
			for(int j = keys.Count - 1; j >= 0; j--)
				DelSkill(_negativeSkills[keys[j]]);
			
		}
	}
}
