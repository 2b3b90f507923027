/*
 * Holds an integer counter per member state, indexed by the constants below, and raises an event
 * only when a state turns on from zero or falls back to zero. Lock freezes every counter, so
 * writes are dropped until UnLock. MEMBER_STATE, MEMBER_INFO and BattleMemberPropertyType give
 * other names to the same indices. A write under any alias therefore changes one shared slot.
 */
using Interface.Base;

namespace Battle
{
	public class MemberState : EventDispatcher
	{
		public const int DIZZY_ALL = 0;				//眩晕-全部
		public const int DIZZY_WALK = 1;			//眩晕-行走
		public const int DIZZY_MOVE = 2;			//眩晕-移动
		public const int DIZZY_ATTACK = 3;			//眩晕-攻击
		public const int DIZZY_SKILL = 4;			//眩晕-技能
		public const int DIZZY_BURST = 5;			//眩晕-爆气
		public const int ACTION_LOCK = 6;			//闪现-动作锁定
		public const int EFFECT_ACTION_LOCK = 7;	//闪现-特效动作锁定
		public const int STATE_VIOLENCE = 8;		//被动移动中(MemberPath)
		public const int STATE_STIRFRY = 9;			//被动移动中(MemberPath)
		public const int STATE_STEERING = 10;		//被动移动中(MemberPath)
		public const int STATE_TOUCHDOWN = 11;		//路径移动中(MemberPath)

		public const int INFLICT_ALL = 100;			//禁止-全部
		public const int INFLICT_PHYSICAL = 101;	//禁止-物理技能
		public const int INFLICT_PHYSICAL_DAMAGE = 102;//禁止-物理伤害
		public const int INFLICT_MAGIC = 103;		//禁止-魔法技能
		public const int INFLICT_MAGIC_DAMAGE = 104;//禁止-魔法伤害

		public const int INVISIBLE = 201;			//目标隐身

		public const int ZERO_GRAVITY = 202;		//失重状态
		
		public const int PAUSE_ANIM = 203;			//动作暂停

		public const int BETRAY = 301;				//混乱
		
		public const int UNDEAD = 302;				//不死
		
		public const int ABSORB_DAMAGE = 303;		//吸收伤害

		/// <summary>
		/// One slot per state code; indices 0 to 998 are valid, and any other index throws from the
		/// array.
		/// </summary>
		private int[] states;
		private bool locked;

		public MemberState ()
		{
			states = new int[999];
			locked = false;
		}

		public int this[int state]
		{
			get
			{
				return states[state];
			}
			set 
			{
				if(!locked)
				{
					// Negative values are stored as 0, so a counter never goes below zero.
					value = value < 0 ? 0 : value;
					if(states[state] != value)
					{
						// The product is zero only when the old or new value is zero, that is,
						// when the state crosses between off and on: 0 to 2 and 3 to 0 dispatch,
						// while 2 to 3 does not.
						bool makeTrue = states[state] * value == 0;
						states[state] = value;
						if(makeTrue)
						{
							DispatchEvent(state);
						}
					}
				}
			}
		}

		public void ClearState ()
		{
			for(int i = states.Length - 1 ; i >= 0 ; i --)
			{
				// Goes through the indexer, so zeroing an active state raises its event, and
				// nothing is cleared while locked.
				this[i] = 0;
			}
		}

		public void Lock ()
		{
			locked = true;
		}

		public void UnLock ()
		{
			locked = false;
		}

		private void DispatchEvent (int state)
		{
			// Only these states raise events; full dizziness and burst dizziness both report the
			// same burst-enable change.
			switch(state)
			{
			case MemberState.DIZZY_ALL:
				DispatchEvent(new MemberInfoEvent("burst_enable_change", null));
				break;
			case MemberState.DIZZY_BURST:
				DispatchEvent(new MemberInfoEvent("burst_enable_change", null));
				break;
			case MemberState.INVISIBLE:
				DispatchEvent(new MemberInfoEvent("visible_change", null));
				break;

			case MemberState.ZERO_GRAVITY:
				DispatchEvent(new MemberInfoEvent("gravity_change", null));
				break;
			case MemberState.PAUSE_ANIM:
				DispatchEvent(new MemberInfoEvent("anim_enable_change", null));
				break;
			}

		}
	}

	// MemberInfo的状态名: 与MemberState同义的指向MemberState
	public class MEMBER_STATE
	{
		public const int FREEZE = MemberState.DIZZY_ALL;
		public const int ATTACK_FREEZE = MemberState.DIZZY_WALK;
		public const int MOVE_FREEZE = MemberState.DIZZY_MOVE;
		public const int MUTE = MemberState.INFLICT_ALL;
		public const int PHYSICAL_MUTE = MemberState.INFLICT_PHYSICAL;
		public const int MAGIC_MUTE = MemberState.INFLICT_MAGIC;
		public const int PHYSICAL_DAMAGE_MUTE = MemberState.INFLICT_PHYSICAL_DAMAGE;
		public const int MAGIC_DAMAGE_MUTE = MemberState.INFLICT_MAGIC_DAMAGE;
		public const int NO_GRAVITY = MemberState.ZERO_GRAVITY;
		public const int INVISIBLE = MemberState.INVISIBLE;
		public const int NO_ANIM = MemberState.PAUSE_ANIM;
	}

	public class MEMBER_INFO
	{
		public const int FREEZE = MemberState.DIZZY_BURST;		//禁止爆气(burstEnable)
		public const int ENCHANT = MemberState.DIZZY_SKILL;		//禁止技能(skillEnable)
		public const int MALICIOUS = MemberState.DIZZY_ATTACK;	//禁止攻击(attackEnable)
	}

	// Buff改变的状态名
	public class BattleMemberPropertyType
	{
		public const int DISABLE_MOVE = MemberState.DIZZY_MOVE;
		public const int DISABLE_TURN = MemberState.DIZZY_WALK;
		public const int DISABLE_ATTACK = MemberState.DIZZY_ATTACK;
		/// <summary>
		/// Has no MemberState counterpart and uses its own slot, 12.
		/// </summary>
		public const int DISABLE_AUTO_ATTACK = 12;					//禁止-自动攻击
		public const int DISABLE_ACTIVE_SKILL = MemberState.DIZZY_SKILL;
		public const int DISABLE_COMMAND = MemberState.DIZZY_BURST;	//禁止-指令(爆气)
		public const int IMMUNE_HAS_BODY = 204;						//霸体
		public const int IMMUNE_BE_SKILL = MemberState.INFLICT_ALL;	//技免
		public const int BETRAY = MemberState.BETRAY;
		public const int UNDEAD = MemberState.UNDEAD;
		public const int ABSORB_DAMAGE_ENABLE = MemberState.ABSORB_DAMAGE;
	}
}
