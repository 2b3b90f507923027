/*
 * Repeatedly asks the caster to create an action. Every interval, TickDown dispatches a
 * create_action event carrying this info, and after continueTime it ends its own state. It always
 * reports caster dependence, and its targets come from dependency 2.
 */
using Interface;
using Interface.Base;
using System.Collections.Generic;
namespace Battle
{
	public class ContinouseActionInfo : CreateActionInfo, IActionInfo, ITickActionInfo
	{
		private float _continueTime;
		private float _interval;
		private float _continueCount;
		private float _intervalCount;
		[DynamicDepend(2, null)]
		private List<MemberInfo> _targets;
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public override int detailType
		{
			get
			{
				return 16;
			}
		}
		public override bool isDependOnCaster
		{
			get
			{
				return true;
			}
		}
		public List<MemberInfo> targets
		{
			get
			{
				return this._targets;
			}
		}
		public float continueTime
		{
			set
			{
				this._continueTime = value;
			}
		}
		public float interval
		{
			set
			{
				this._interval = value;
			}
		}
		public ContinouseActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public ContinouseActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public void TickDown(float dt)
		{
			if ((this._intervalCount += dt) >= this._interval)
			{
				// Several intervals in one tick fire several events: with interval 0.1 and 0.25
				// accumulated, two events fire, and the reset drops the 0.05 remainder.
				int num = (int)(this._intervalCount / this._interval);
				for (int i = 0; i < num; i++)
				{
					this._caster.DispatchEvent(new MemberInfoEvent("create_action", this));
				}
				this._intervalCount = 0f;
			}
			if ((this._continueCount += dt) >= this._continueTime)
			{
				this.SetStateOver();
			}
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			ContinouseActionInfoRaw continouseActionInfoRaw = raw as ContinouseActionInfoRaw;
			this._continueTime = continouseActionInfoRaw.continueTime;
			this._interval = continouseActionInfoRaw.interval;
			// Both counters restart whenever raw data is applied.
			this._continueCount = 0f;
			this._intervalCount = 0f;
		}
	}
}
