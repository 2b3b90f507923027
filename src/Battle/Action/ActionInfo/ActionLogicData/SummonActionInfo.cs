/*
 * Holds what a summon needs: the caster, a destination resolved from the offset against either a
 * member or a point, and the summon list read at runtime.
 */
using Interface;
using System.Collections.Generic;
using UnityEngine;
namespace Battle
{
	public class SummonActionInfo : ActionInfo
	{
		public MemberOffset offset;
		[DynamicDepend(0, null)]
		private MemberInfo _caster;
		[DynamicDepend(1, null)]
		private MemberInfo _toInfo;
		[DynamicDepend(1, null)]
		private Vector3 _to;
		private List<SkillSummonInfo> _summonInfos;
		public override int detailType
		{
			get
			{
				return 3;
			}
		}
		public override int type
		{
			get
			{
				return 5;
			}
		}
		public MemberInfo caster
		{
			get
			{
				return this._caster;
			}
		}
		public Vector3 to
		{
			get
			{
				// A destination member takes priority over the fixed point.
				if (this._toInfo != null)
				{
					return this.offset.OffsetBy(this._toInfo);
				}
				return this.offset.OffsetBy(this._to);
			}
		}
		public List<SkillSummonInfo> summonInfos
		{
			get
			{
				// Fetched from runtime dependency 64 on first read and then cached; a null result
				// is fetched again on the next read.
				if (this._summonInfos == null)
				{
					this._summonInfos = (this._dynamicInfo.FindRealTimeDepend(new ActionDependInfo(64), null) as List<SkillSummonInfo>);
				}
				return this._summonInfos;
			}
		}
		public SummonActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public SummonActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			SummonActionInfoRaw summonActionInfoRaw = raw as SummonActionInfoRaw;
			this.offset = summonActionInfoRaw.offset;
		}
	}
}
