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
					value = value < 0 ? 0 : value;
					if(states[state] != value)
					{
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
			switch(state)
			{
			case MemberState.DIZZY_ALL:
				DispatchEvent(new MemberInfoEvent("burst_enable_change", null));
				break;
			case MemberState.DIZZY_SKILL:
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
}
