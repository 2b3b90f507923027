/*
 * Counts total down by each tick's dt and ends its state once total reaches zero or below.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class TimeCountActionInfo : ActionInfo, IActionInfo, ITickActionInfo
	{
		private float _total;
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
				return 15;
			}
		}
		public float total
		{
			set
			{
				this._total = value;
			}
		}
		public TimeCountActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public TimeCountActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public void TickDown(float dt)
		{
			// A total of 1 with ticks of 0.4 ends on the third tick, at about −0.2; a total that
			// was never set is 0 and ends on the first tick.
			if ((this._total -= dt) <= 0f)
			{
				this.SetStateOver();
			}
		}
	}
}
