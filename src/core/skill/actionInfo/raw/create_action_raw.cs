/*
 * Raw nodes for actions that spawn another action: actionRaw holds the nested node, which is
 * parsed with its own type and detailType. Range variants add a target filter and shape data. The
 * bounce variant adds limits that CreateBounceActionInfo enforces. Constructor defaults remain
 * when JSON omits a key.
 */
namespace Battle
{
	public class CreateActionForEachTargetInfoRaw : CreateActionInfoRaw
	{
		public CreateActionForEachTargetInfoRaw()
		{
		}
	}

	public class CreateActionInfoRaw : ActionInfoRaw
	{
		public ActionInfoRaw actionRaw;

		public CreateActionInfoRaw()
		{
		}
	}

	/// <summary>
	/// Defaults allow each member to be bounced once and the action to bounce twice in total,
	/// within an area of 4.
	/// </summary>
	public class CreateBounceActionInfoRaw : CreateActionInfoRaw
	{
		public int bounceConditionType;
		
		/// <summary>
		/// Kept exactly as read from JSON; the parser rewrites only conditionVal.
		/// </summary>
		public object bounceConditionVal;
		
		public SkillTargetInfo bounceTargetInfo;
		
		public float bounceArea;
		
		public int eachBounceTimes;
		
		public int maxBounceTimes;

		public CreateBounceActionInfoRaw()
		{
			bounceArea = 4f;
			eachBounceTimes = 1;
			maxBounceTimes = 2;
			bounceTargetInfo = new SkillTargetInfo();
		}
	}

	public class CreateCircleRangeActionInfoRaw : CreateRangeActionInfoRaw
	{
		public float radius;
		
		public MemberOffset offset;

		public CreateCircleRangeActionInfoRaw()
		{
			offset = new MemberOffset();
		}
	}

	/// <summary>
	/// GetSkillActionName searches only actionRaw for these nodes, never next or children.
	/// </summary>
	public class CreateRangeActionInfoRaw : CreateActionInfoRaw
	{
		public SkillTargetInfo filter;

		public CreateRangeActionInfoRaw()
		{
		}
	}

	public class CreateRectRangeActionInfoRaw : CreateRangeActionInfoRaw
	{
		public float width;

		public float height;

		public MemberOffset offset1;

		public MemberOffset offset2;

		public CreateRectRangeActionInfoRaw()
		{
			offset1 = new MemberOffset();
			offset2 = new MemberOffset();
		}
	}

	public class CreateSectorRangeActionInfoRaw : CreateRangeActionInfoRaw
	{
		public float radius;

		public float angle;

		public MemberOffset offset1;

		public MemberOffset offset2;

		public CreateSectorRangeActionInfoRaw()
		{
			offset1 = new MemberOffset();
			offset2 = new MemberOffset();
		}
	}
}
