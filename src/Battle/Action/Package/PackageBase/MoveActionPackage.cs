/*
 * Resolves incoming packages by type while a move is running.
 */
using Interface;
namespace Battle
{
	public class MoveActionPackage : ActionPackage
	{
		public override int type
		{
			get
			{
				return 5;
			}
		}
		public MoveActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo, actionInfo)
		{
		}
		public override ActionPackage Merge(ActionPackage actionPackage)
		{
			ActionPackage result = null;
			switch (actionPackage.type)
			{
			case 1:
			case 100:
			case 101:
				result = base.StillWith(actionPackage);
				break;
			case 2:
				// A type-2 package is queued behind the move instead of interrupting it, and the
				// move stays current.
				this.PushNextPackage(actionPackage);
				result = this;
				break;
			case 3:
			case 5:
				result = base.StopBy(actionPackage);
				break;
			case 4:
				// The flag is false here, whereas the walk package passes true.
				result = base.ExtraWith(actionPackage, false);
				break;
			case 10000:
			{
				// Only a kill package with killMove set stops the move.
				KillActionPackage killActionPackage = actionPackage as KillActionPackage;
				if (killActionPackage.killMove)
				{
					result = base.StopBy(actionPackage);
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
