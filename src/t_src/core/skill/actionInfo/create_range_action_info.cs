/*
 * Base for range creation actions; SetRaw copies the target filter after the base class copies its
 * own fields.
 */
using System.Collections.Generic;

namespace Battle
{
	public class CreateRangeActionInfo : CreateActionInfo
	{
		public SkillTargetInfo filter;

		public CreateRangeActionInfo(List<ActionCallBackInfo> callBackInfos) : base(callBackInfos)
		{
		}

		public CreateRangeActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}

		/// <summary>
		/// A raw node that is not a CreateRangeActionInfoRaw makes the cast yield null and the next
		/// line throw.
		/// </summary>
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateRangeActionInfoRaw createRangeActionInfoRaw = raw as CreateRangeActionInfoRaw;
			filter = createRangeActionInfoRaw.filter;
		}
	}
}
