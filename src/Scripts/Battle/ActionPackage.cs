/*
 * A runnable package of one action chain for one member. It builds on ActionPackageBase with side
 * packages, a queue of follow-up packages and merge rules. Type-2 callbacks of its steps become
 * side packages that share the member and DynamicInfo. Side packages update with the package and
 * count toward finish, so an over package stays alive until they end. Merge decides what happens
 * when a new package meets this one: here it keeps this and stops the newcomer, and the protected
 * helpers give the other outcomes.
 */
using System;
using System.Collections.Generic;
using Interface.Base;

namespace Battle
{
	public class ActionPackage : ActionPackageBase
	{
		protected List<ActionPackage> _extraList;
		protected ActionPackage _nextPackage;

		protected DynamicInfo _dynamicInfo;
		
		public ActionPackage(MemberInfo memberInfo, ActionInfo actionInfo) : base(memberInfo, actionInfo)
		{
			this._extraList = new List<ActionPackage>();
		}
		
		public ActionPackage(MemberInfo memberInfo) : base(memberInfo)
		{
			this._extraList = new List<ActionPackage>();
		}
		
		/// <summary>
		/// Dependencies are injected into the whole chain once, at this call.
		/// </summary>
		public void SetDynamic(DynamicInfo dynamicInfo)
		{
			this._dynamicInfo = dynamicInfo;
			if(this._actionInfo!=null)
			{
				this._actionInfo.InjectRecursion(this._dynamicInfo);
			}
		}
		
		public DynamicInfo dynamicInfo
		{
			get
			{
				return this._dynamicInfo;
			}
		}
		
		public override void Update(int count, float deltaTime)
		{
			base.Update(count, deltaTime);
			ManageExtraActions(count, deltaTime);
		}
		
		/// <summary>
		/// Backwards so finished packages can be removed during the loop.
		/// </summary>
		private void ManageExtraActions(int count, float deltaTime)
		{
			for(int i = this._extraList.Count - 1; i >= 0; i--)
			{
				if(this._extraList[i].finish)
				{
					this._extraList.RemoveAt(i);
				}
				else
				{
					this._extraList[i].Update(count, deltaTime);
				}
			}
		}
		
		public virtual void AddExtraActionPackage(ActionPackage actionPackage, bool weak)
		{
			// The weak flag is set even when the package is already present; IndexOf keeps the
			// list free of duplicates.
			actionPackage.weak = weak;
			if(this._extraList.IndexOf(actionPackage) == -1)
			{
				this._extraList.Add(actionPackage);
			}
		}
		
		private void AddExtraAction(ActionInfo actionInfo)
		{
			ActionPackage actionPackage = new ActionPackage(this._memberInfo, actionInfo);
			actionPackage.SetDynamic(this._dynamicInfo);
			this.AddExtraActionPackage(actionPackage, false);
		}
		
		/// <summary>
		/// The base calls this when a step starts, so that step's type-2 callbacks spawn side
		/// packages through AddExtraAction.
		/// </summary>
		protected override void SetActionDelegate(ActionInfo actionInfo)
		{
			base.SetActionDelegate(actionInfo);
			actionInfo.SetExtraDelegate(AddExtraAction);
		}
		
		/// <summary>
		/// Appends at the tail by recursion. For example, with A→B queued, pushing C walks to B and
		/// sets B's next to C.
		/// </summary>
		public void PushNextPackage(ActionPackage actionPackage)
		{
			if(this._nextPackage == null)
			{
				this._nextPackage = actionPackage;
			}
			else
			{
				this._nextPackage.PushNextPackage(actionPackage);
			}
		}
		
		public ActionPackage next
		{
			get
			{
				return this._nextPackage;
			}
		}
		
		public override bool finish
		{
			get
			{
				// Finished only when the base state is over and every side package has finished
				// too.
				bool flag = base.finish;
				if(flag)
				{
					foreach(ActionPackage current in this._extraList)
					{
						if(!current.finish)
						{
							flag = false;
							break;
						}
					}
				}
				return flag;
			}
		}
		
		/// <summary>
		/// Marking over also ends each unfinished step, and the recursive stop reaches side
		/// packages at every depth.
		/// </summary>
		public void StopAll()
		{
			this.SetStateOver();
			this.StopExtraActions(true);
		}
		
		protected void StopExtraActions(bool recursion = false)
		{
			foreach(ActionPackage current in this._extraList)
			{
				current.SetStateOver();
				if(recursion)
				{
					current.StopExtraActions(recursion);
				}
			}
		}
		
		/// <summary>
		/// Ends only caster-dependent steps from the head up to, but not including, the current
		/// one. It ends and clears the current step if it depends on the caster, so nothing after
		/// it runs. Side packages break the same way, and types 100 and 101 also dispatch an event
		/// carrying the type.
		/// </summary>
		public virtual void Break()
		{
			if(this._actionInfo!=null)
			{
				for(ActionInfo actionInfo = this._actionInfo; actionInfo != this._currentInfo; actionInfo = actionInfo.next)
				{
					if(actionInfo.state != 3 && actionInfo.isDependOnCaster)
					{
						actionInfo.SetStateOver();
					}
				}
			}
			if(this._currentInfo != null && this._currentInfo.isDependOnCaster)
			{
				this._currentInfo.SetStateOver();
				this._currentInfo.Clear();
			}
			foreach(ActionPackage current in this._extraList)
			{
				current.Break();
			}
			if(this.type == 100 || this.type == 101)
			{
				this._memberInfo.DispatchEvent(new MemberInfoEvent("atskbr_be_breaked", (object)this.type));
			}
		}
		
		public virtual ActionPackage Merge(ActionPackage actionPackage)
		{
			return this.StillWith(actionPackage);
		}
		
		public override void Reset()
		{
			base.Reset();
			foreach(ActionPackage current in this._extraList)
			{
				current.Reset();
			}
			// Side packages are reset, then dropped.
			this._extraList.Clear();
		}
		
		/// <summary>
		/// This ends and becomes a side package of the newcomer. The result is the newcomer, or,
		/// when a follow-up is queued, that follow-up's merge with it.
		/// </summary>
		protected ActionPackage StopBy(ActionPackage actionPackage)
		{
			this.SetStateOver();
			return this.ExtraBy(actionPackage, false);
		}
		
		/// <summary>
		/// Like StopBy, but only caster-dependent steps end, and the side package may be marked
		/// weak.
		/// </summary>
		protected ActionPackage BreakBy(ActionPackage actionPackage, bool weak)
		{
			this.Break();
			return this.ExtraBy(actionPackage, weak);
		}
		
		protected ActionPackage ExtraBy(ActionPackage actionPackage, bool weak)
		{
			actionPackage.AddExtraActionPackage(this, weak);
			return (this._nextPackage != null) ? this._nextPackage.Merge(actionPackage) : actionPackage;
		}
		
		protected ActionPackage StillWith(ActionPackage actionPackage)
		{
			actionPackage.StopAll();
			return this;
		}
		
		protected ActionPackage ExtraWith(ActionPackage actionPackage, bool weak)
		{
			this.AddExtraActionPackage(actionPackage, weak);
			return this;
		}
	}
}
