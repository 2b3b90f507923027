/*
 * Walks toward a member, a point or a given action, storing it as both the initial and the current
 * action info. Its merge rule gives way to most incoming types and takes only type 4 as an extra.
 * A kill package is ignored unless killWalk is set.
 */
using Interface;
using UnityEngine;
namespace Battle
{
	public class WalkActionPackage : ActionPackage
	{
		public WalkActionInfo walkActionInfo;
		public override int type
		{
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// Targets a member, with stopDistance defaulting to 0.2.
		/// </summary>
		public WalkActionPackage(MemberInfo memberInfo, MemberInfo target, float stopDistance = 0.2f) : base(memberInfo)
		{
			this.walkActionInfo = new WalkActionInfo();
			this.walkActionInfo.walkType = WalkActionType.CHARACTER;
			this.walkActionInfo.target = target;
			this.walkActionInfo.stopDistance = stopDistance;
			this._currentInfo = (this._actionInfo = this.walkActionInfo);
		}
		/// <summary>
		/// Same as the member constructor, but for a fixed point.
		/// </summary>
		public WalkActionPackage(MemberInfo memberInfo, Vector3 target, float stopDistance = 0.2f) : base(memberInfo)
		{
			this.walkActionInfo = new WalkActionInfo();
			this.walkActionInfo.walkType = WalkActionType.POINT;
			this.walkActionInfo.dest = target;
			this.walkActionInfo.stopDistance = stopDistance;
			this._currentInfo = (this._actionInfo = this.walkActionInfo);
		}
		/// <summary>
		/// Uses the given action as it is, so walkActionInfo stays null.
		/// </summary>
		public WalkActionPackage(MemberInfo memberInfo, ActionInfo action) : base(memberInfo)
		{
			this._currentInfo = (this._actionInfo = action);
		}
		public override ActionPackage Merge(ActionPackage actionPackage)
		{
			ActionPackage result = null;
			switch (actionPackage.type)
			{
			case 1:
			case 2:
			case 3:
			case 5:
			case 100:
			case 101:
				result = base.StopBy(actionPackage);
				break;
			case 4:
				result = base.ExtraWith(actionPackage, true);
				break;
			case 10000:
			{
				KillActionPackage killActionPackage = actionPackage as KillActionPackage;
				if (killActionPackage.killWalk)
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
