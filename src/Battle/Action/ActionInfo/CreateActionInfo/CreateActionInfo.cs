/*
 * Base for actions that create another action. SetRaw takes the raw of the action to create from a
 * CreateActionInfoRaw, the caster is injected from dependency 0, and createPackage is a settable
 * slot for the package.
 */
using Interface;
using System.Collections.Generic;
namespace Battle
{
	public class CreateActionInfo : ActionInfo, IActionInfo, ICreateActionInfo
	{
		/// <summary>
		/// Other code can read this only through actionRaw.
		/// </summary>
		protected ActionInfoRaw _actionRaw;
		protected ActionPackageBase _createPackage;
		[DynamicDepend(0, null)]
		protected MemberInfo _caster;
		public override int type
		{
			get
			{
				return 4;
			}
		}
		public MemberInfo caster
		{
			get
			{
				return this._caster;
			}
		}
		public ActionInfoRaw actionRaw
		{
			get
			{
				return this._actionRaw;
			}
		}
		public ActionPackageBase createPackage
		{
			get
			{
				return this._createPackage;
			}
			set
			{
				this._createPackage = value;
			}
		}
		public CreateActionInfo(List<ActionCallBackInfo> callBackInfos) : base(callBackInfos)
		{
		}
		public CreateActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateActionInfoRaw createActionInfoRaw = raw as CreateActionInfoRaw;
			this._actionRaw = createActionInfoRaw.actionRaw;
		}
	}
}
