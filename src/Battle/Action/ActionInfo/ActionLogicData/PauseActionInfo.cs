/*
 * Pause step of an action chain; its caster comes from dependency 0 and is exposed read-only.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class PauseActionInfo : ActionInfo
	{
		[DynamicDepend(0, null)]
		private MemberInfo _caster;
		public MemberInfo caster
		{
			get
			{
				return this._caster;
			}
		}
		public override int detailType
		{
			get
			{
				return 11;
			}
		}
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public PauseActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public PauseActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
	}
}
