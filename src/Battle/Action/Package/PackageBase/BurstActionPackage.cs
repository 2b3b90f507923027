/*
 * Resolves incoming packages by type; for types 100 and 101, the result depends on whether
 * base.atskFinish is set.
 */
using Interface;
namespace Battle
{
	public class BurstActionPackage : ActionPackage
	{
		public override int type
		{
			get
			{
				return 101;
			}
		}
		public BurstActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo, actionInfo)
		{
		}
		public override ActionPackage Merge(ActionPackage actionPackage)
		{
			ActionPackage result = null;
			switch (actionPackage.type)
			{
			case 1:
				result = base.StillWith(actionPackage);
				break;
			case 2:
			case 3:
			case 5:
				result = base.BreakBy(actionPackage, true);
				break;
			case 4:
				result = base.ExtraWith(actionPackage, true);
				break;
			case 100:
			case 101:
				// Once atskFinish is set, another 100 or 101 package is taken as an extra; before
				// then, StillWith is used.
				if (base.atskFinish)
				{
					result = base.ExtraBy(actionPackage, true);
				}
				else
				{
					result = base.StillWith(actionPackage);
				}
				break;
			case 10000:
			{
				KillActionPackage killActionPackage = actionPackage as KillActionPackage;
				// Only a kill package with killBurst set breaks this package.
				if (killActionPackage.killBurst)
				{
					result = base.BreakBy(actionPackage, true);
				}
				else
				{
					result = this;
				}
				break;
			}
			}
			return result;
		}
	}
}
