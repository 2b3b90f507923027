/*
 * Runtime trigger that adds buffs to a target supplied through a dynamic dependency. buffInfos
 * looks up the buff list for the current target through _dynamicInfo and caches it after the first
 * non-null result.
 */
using System.Collections.Generic;

namespace Battle
{
	public class AddBuffActionInfo : ActionInfo
	{
		[DynamicDependAttribute(0, null)]
		private MemberInfo _target;

		private List<SkillBuffInfo> _buffInfos;

		public AddBuffActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}

		public MemberInfo target
		{
			get
			{
				return _target;
			}
			set
			{
				_target = value;
			}
		}

		public override int type
		{
			get
			{
				return ActionType.TRIGGER;
			}
		}

		public override int detailType
		{
			get
			{
				return TriggerActionType.BUFF;
			}
		}

		/// <summary>
		/// Once cached, the list is not refreshed if target changes later; a null lookup is retried
		/// on the next access.
		/// </summary>
		public List<SkillBuffInfo> buffInfos
		{
			get
			{
				if (_buffInfos == null)
				{
					_buffInfos = (_dynamicInfo.FindRealTimeDepend(new ActionDependInfo(16), _target) as List<SkillBuffInfo>);
				}
				return _buffInfos;
			}
		}
	}
}
