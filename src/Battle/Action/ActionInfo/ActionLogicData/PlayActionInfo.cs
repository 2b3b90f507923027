/*
 * Play step of an action chain, with its caster filled from dependency 0; unlike the pause step,
 * the caster can also be assigned directly.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class PlayActionInfo : ActionInfo
	{
		[DynamicDepend(0, null)]
		private MemberInfo _caster;
		public MemberInfo caster
		{
			get
			{
				return this._caster;
			}
			set
			{
				this._caster = value;
			}
		}
		public override int detailType
		{
			get
			{
				return 12;
			}
		}
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public PlayActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public PlayActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
	}
}
