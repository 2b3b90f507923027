/*
 * Runs one member's action packages each frame while playing. It holds one current package,
 * packages waiting to merge into it, packages waiting to queue behind it, and maintained packages
 * whose main work is over. Update scales the frame time by speed, advances the current package,
 * folds the waiting lists into it, then ticks the maintained ones. While stopping, new packages
 * are stopped instead of queued, and Stop ends and drops every held package.
 */
using System.Collections.Generic;

namespace Battle
{
	public class ActionController : Radio
	{
		private MemberInfo _memberInfo;
		private ActionPackage _action;
		private List<ActionPackage> _waitings;
		private List<ActionPackage> _shiftWaitings;
		private List<ActionPackage> _maintains;

		public ActionController(MemberInfo memberInfo)
		{
			this._memberInfo = memberInfo;
			this._maintains = new List<ActionPackage>();
			this._waitings = new List<ActionPackage>();
			this._shiftWaitings = new List<ActionPackage>();
		}
		
		public void AddAction(ActionPackage actionPackage)
		{
			if(!this.stoping)
			{
				this._waitings.Add(actionPackage);
			}
			else
			{
				actionPackage.StopAll();
			}
		}
		
		public void AddShiftAction(ActionPackage actionPackage)
		{
			if(!this.stoping)
			{
				this._shiftWaitings.Add(actionPackage);
			}
			else
			{
				actionPackage.StopAll();
			}
		}
		
		public void AddMaintainAction(ActionPackage actionPackage)
		{
			if(!this.stoping)
			{
				this._maintains.Add(actionPackage);
			}
			else
			{
				actionPackage.StopAll();
			}
		}
		
		public override void Update(int count, float deltaTime)
		{
			if(this.playing)
			{
				// For example, speed 2 turns a 0.016 frame into 0.032 for every package updated
				// below.
				deltaTime *= this.speed;
				ManageCurrentAction(count, deltaTime);
				MergeActions();
				ManageMaintains(count, deltaTime);
			}
		}
		
		private void ManageCurrentAction(int count, float deltaTime)
		{
			if(this._action != null)
			{
				switch(this._action.state)
				{
					// On its first tick a package only switches to acting; its own Update starts
					// on the next frame.
					case 1:
						this._action.SetStateActing();
						break;
					case 2:
						this._action.Update(count, deltaTime);
						break;
					case 3:
						// A finished package moves to the maintain list so its side packages keep
						// running until finish, and its queued follow-up becomes current.
						AddMaintainAction(this._action);
						this._action = this._action.next;
						break;
				}
			}
		}
		
		/// <summary>
		/// Merge lets the current package choose the outcome: keep itself, yield, or absorb the
		/// newcomer. Waiting packages are merged in order and the last result is kept. Shift
		/// packages are chained behind the current one instead.
		/// </summary>
		private void MergeActions()
		{
			int count = this._waitings.Count;
			for(int i = 0; i < count; i++)
			{
				if(this._action == null)
				{
					this._action = this._waitings[i];
				}
				else
				{
					this._action = this._action.Merge(this._waitings[i]);
				}
			}
			this._waitings.Clear();
			count = this._shiftWaitings.Count;
			for(int i = 0; i < count; i++)
			{
				if(this._action == null)
				{
					this._action = this._shiftWaitings[i];
				}
				else
				{
					this._action.PushNextPackage(this._shiftWaitings[i]);
				}
			}
			this._shiftWaitings.Clear();
		}
		
		private void ManageMaintains(int count, float deltaTime)
		{
			// Backwards so RemoveAt does not skip the next entry.
			for(int i = this._maintains.Count - 1; i >= 0; i--)
			{
				if(this._maintains[i].finish)
				{
					this._maintains.RemoveAt(i);
				}
				else
				{
					this._maintains[i].Update(count, deltaTime);
				}
			}
		}
		
		public override void Stop()
		{
			base.Stop();
			// Every held package is stopped before the lists are cleared, so none keeps running
			// unseen.
			foreach(ActionPackage current in this._waitings)
			{
				current.StopAll();
			}
			foreach(ActionPackage current2 in this._shiftWaitings)
			{
				current2.StopAll();
			}
			foreach(ActionPackage current3 in this._maintains)
			{
				current3.StopAll();
			}
			this._waitings.Clear();
			this._shiftWaitings.Clear();
			this._maintains.Clear();
			if(this._action != null)
			{
				this._action.StopAll();
				this._action = null;
			}
		}
	}
}
