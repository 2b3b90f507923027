/*
 * Counts revive uses for a member and builds the action chain that plays a revive: a death action,
 * a timed wait with total 3, a revive action, then a callback that restores hp and life state.
 * reviveCount changes only through its setter, from callers.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	public class ReviveInfo
	{
		private int _reviveTimes;
		private int _reviveCount;
		private SkillRevivePassiveEffect _reviveEffect;
		
		public ReviveInfo (int reviveTimes, SkillRevivePassiveEffect reviveEffect)
		{
			_reviveTimes = reviveTimes;
			_reviveEffect = reviveEffect;
			_reviveCount = 0;
		}

		public int reviveTimes
		{
			get
			{
				return _reviveTimes;
			}
		}

		public int reviveCount
		{
			get
			{
				return _reviveCount;
			}
			set
			{
                _reviveCount = value;
			}
		}

		public ActionInfo GetReviveAction (MemberInfo memberInfo)
		{
			ActionCallBackInfo deadCallBack = new ActionCallBackInfo(1, 1);
			deadCallBack.ConfigCallBack(1, null);
			DeadActionInfo deadAction = new DeadActionInfo(deadCallBack);
			deadAction.clamp = float.MaxValue;

			TimeCountActionInfo timeAction= new TimeCountActionInfo((List<ActionCallBackInfo>)null);
			timeAction.total = 3;
			deadAction.next = timeAction;

			ReviveActionInfo reviveAction = new ReviveActionInfo((List<ActionCallBackInfo>)null);
			timeAction.next = reviveAction;

			DelegateActionInfo delegateAction = new DelegateActionInfo((List<ActionCallBackInfo>)null);
			delegateAction.func = delegate () 
			{
					// Hp is computed when the callback runs and is truncated to long;
					// revivePercent 0.3 with maxHp 1000 and reviveNumbers 50 gives 350.
					memberInfo.hp = (long)(_reviveEffect.revivePercent * memberInfo.attribute.maxHp + _reviveEffect.reviveNumbers);
					memberInfo.lifeState = LifeState.LIVE;
			};
			reviveAction.next = delegateAction;

			// Returns the head of the chain, with each step linked through next.
			return deadAction;
		}
	}
}
