/*
 * Decides, based on the incoming type, whether this package keeps running, is stopped, or takes
 * the incoming package as an extra; any type not listed leaves the result null.
 */
using Interface;
namespace Battle
{
	public class BeHitActionPackage : ActionPackage
	{
		public override int type
		{
			get
			{
				return 4;
			}
		}
		public BeHitActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo, actionInfo)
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
				result = base.StopBy(actionPackage);
				break;
			case 4:
			case 100:
			case 101:
				result = base.ExtraBy(actionPackage, true);
				break;
			// Type 5 is taken as an extra like types 4, 100 and 101, but with the flag false.
			case 5:
				result = base.ExtraBy(actionPackage, false);
				break;
			case 10000:
			{
				KillActionPackage killActionPackage = actionPackage as KillActionPackage;
				// A kill package acts on this package only when killBeHit is set; otherwise this
				// package stays current.
				if (killActionPackage.killBeHit)
				{
					result = base.ExtraBy(actionPackage, true);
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
