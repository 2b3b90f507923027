/*
 * Decides how this package reacts to an incoming package, based on its type, with one timed
 * window: _beforeRollTime is set by Config and counted down in each Update.
 */
using Interface;
namespace Battle
{
	public class AtskActionPackage : ActionPackage
	{
		private float _beforeRollTime;
		public override int type
		{
			get
			{
				return 100;
			}
		}
		public AtskActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo, actionInfo)
		{
		}
		public void Config(float beforeRollTime)
		{
			this._beforeRollTime = beforeRollTime;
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
			case 100:
			case 101:
				result = base.BreakBy(actionPackage, true);
				break;
			case 4:
				// A type-4 package becomes an extra once it is weak or the window has run out, for
				// example after Config(0.3) followed by updates totalling 0.3 s; before that, it
				// breaks this package. Without Config, the window starts at 0 and is already over.
				if (actionPackage.weak || this._beforeRollTime <= 0f)
				{
					result = base.ExtraWith(actionPackage, true);
				}
				else
				{
					result = base.BreakBy(actionPackage, true);
				}
				break;
			case 10000:
			{
				KillActionPackage killActionPackage = actionPackage as KillActionPackage;
				if (killActionPackage.killAtsk)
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
		public override void Update(int count, float deltaTime)
		{
			base.Update(count, deltaTime);
			this._beforeRollTime -= deltaTime;
		}
	}
}
