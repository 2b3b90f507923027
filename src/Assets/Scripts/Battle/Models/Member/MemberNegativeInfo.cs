/*
 * Keeps a member's negative effects in a list with no duplicates, and raises an "add_negative" or
 * "del_negative" event for each real change. Find and FindNot filter the list by each effect's
 * skillEffect.type. Clear removes entries one at a time, so every removal is announced.
 */
using System;
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
	public class MemberNegativeInfo : EventDispatcher
	{
		//负面效果
		private List<SkillNegativeInfo> _negatives;

		public MemberNegativeInfo ()
		{
			_negatives = new List<SkillNegativeInfo>();
		}

		public void Add (SkillNegativeInfo negative)
		{
			// Contains uses IndexOf, so adding an entry that is already held is ignored and fires
			// no second event.
			if(!Contains(negative))
			{
				_negatives.Add(negative);
				DispatchEvent(new MemberNegativeEvent("add_negative", negative));
				return;
			}
		}

		public void Del (SkillNegativeInfo negative)
		{
			if(Contains(negative))
			{
				_negatives.Remove(negative);
				DispatchEvent(new MemberNegativeEvent("del_negative", negative));
				return;
			}
		}

		public bool Contains (SkillNegativeInfo negative)
		{
			return _negatives.IndexOf(negative) != -1;
		}

		public List<SkillNegativeInfo> Find (int[] types)
		{
			return _negatives.FindAll((SkillNegativeInfo info)=>{return Array.IndexOf(types, info.skillEffect.type) != -1;});
		}

		public List<SkillNegativeInfo> FindNot (int[] types)
		{
			return _negatives.FindAll((SkillNegativeInfo info)=>{return Array.IndexOf(types, info.skillEffect.type) == -1;});
		}

		public List<SkillNegativeInfo> GetAll ()
		{
			// Returns the live list, so changes made through it bypass the add and remove events.
			return _negatives;
		}

		public void Clear ()
		{
			for(int i = _negatives.Count - 1; i >= 0; i--)
			{
				Del(_negatives[i]);
			}
		}
	}
}
