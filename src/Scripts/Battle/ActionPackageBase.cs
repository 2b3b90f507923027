/*
 * Drives an action chain for one member: _actionInfo is the head and _currentInfo is the step
 * being started or waited on. Each update ticks acting steps that count down, fires triggers of
 * started steps, and marks the package over once every step is over. It then starts the current
 * step if still init, or passes it if over. Starting a step hands it to the member by type and
 * detail type as a character action, an effect action or a named event; wrapped steps are expanded
 * into the chain in place.
 */
using Interface.Base;

namespace Battle
{
	public class ActionPackageBase
	{
		protected int _state;
		protected MemberInfo _memberInfo;
		protected ActionInfo _actionInfo;
		protected ActionInfo _currentInfo;
		protected bool _weak;
		
		public ActionPackageBase(MemberInfo memberInfo, ActionInfo actionInfo)
		{
			this._memberInfo = memberInfo;
			this._currentInfo = (this._actionInfo = actionInfo);
			this._weak = false;
			this.SetStateInit();
		}
		
		public ActionPackageBase(MemberInfo memberInfo)
		{
			this._memberInfo = memberInfo;
			this._weak = false;
			this.SetStateInit();
		}
		
		public virtual void Update(int count, float deltaTime)
		{
			this.ManageCurrentActions(count, deltaTime);
		}
		
		private void ManageCurrentActions(int count, float deltaTime)
		{
			// For example, chain A(over)→B(acting): B ticks if it counts down, both poll triggers,
			// and the package stays unfinished. Current-step handling below runs even when the
			// package is over.
			if(this.state != 3)
			{
				bool flag = true;
				for(ActionInfo actionInfo = this._actionInfo; actionInfo != null; actionInfo = actionInfo.next)
				{
					if(actionInfo.state == 2 && actionInfo is ITickActionInfo)
					{
						(actionInfo as ITickActionInfo).TickDown(deltaTime);
					}
					// Steps still in init have not started, so their triggers are not polled.
					if(actionInfo.state != 1)
					{
						actionInfo.TryCallBack();
					}
					if(actionInfo.state != 3)
					{
						flag = false;
					}
				}
				if(flag)
				{
					this.SetStateOver();
				}
			}
			if(this._currentInfo != null)
			{
				switch(this._currentInfo.state)
				{
					case 1:
						// Acting is set and the next delegate installed before DoAction. That way
						// steps that end inside DoAction (buffs, delegates) finish as over, and
						// their triggers can advance the chain.
						this._currentInfo.SetStateActing();
						this.SetActionDelegate(this._currentInfo);
						this.DoAction(this._currentInfo);
						break;
					case 2:
						break;
					case 3:
						// An over step that no trigger advanced is passed here, one step per
						// update.
						this.GoToNextAction();
						break;
				}
			}
		}
		
		private void DoAction(ActionInfo info)
		{
			if(info is ICreateActionInfo)
			{
				(info as ICreateActionInfo).createPackage = this;
			}
			switch(info.type)
			{
				case 1:
				{
					CharacterActionInfo characterActionInfo = info as CharacterActionInfo;
					// Weakness is only added: a weak package makes its character steps weak, but a
					// step's own weak flag is never cleared.
					if(!characterActionInfo.weak && this._weak)
					{
						characterActionInfo.weak = this._weak;
					}
					this._memberInfo.DoCharacterAction(characterActionInfo);
					break;
				}
				case 2:
					this._memberInfo.DispatchEvent(new MemberInfoEvent("effect", info));
					break;
				case 3:
					this._memberInfo.DoEffectAction(info as CharacterEffectActionInfo);
					break;
				case 4:
					this._memberInfo.DispatchEvent(new MemberInfoEvent("create_action", info));
					break;
				case 5:
					switch(info.detailType)
					{
						case 1:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("insert_action", info));
							break;
						case 2:
						{
							// Buffs go into each target's buff list and the step ends at once.
							AddBuffActionInfo addBuffActionInfo = info as AddBuffActionInfo;
							foreach(SkillBuffInfo current  in addBuffActionInfo.buffInfos)
							{
								current.target.buffInfo.Add(current);
							}
							addBuffActionInfo.SetStateOver();
							break;
						}
						case 3:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("skill_summon", info));
							break;
					}
					break;
				case 11:
					switch(info.detailType)
					{
						case 11:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("pause", info));
							break;
						case 12:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("play", info));
							break;
						case 13:
							(info as DelegateActionInfo).Invoke();
							info.SetStateOver();
							break;
						case 17:
						case 22:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("insert_action", info));
							break;
						case 18:
						case 19:
						case 21:
						{
							// The expansion's tail takes the wrapped step's next and triggers. The
							// link that pointed at the wrapped step, either the head or the
							// current step's predecessor, now points to the expansion, which
							// becomes current and is handled by its own state on later updates.
							ActionInfo expandAction = (info as WrappedActionInfo).GetExpandAction();
							ActionInfo actionInfo = expandAction;
							while(actionInfo.next != null)
							{
								actionInfo = actionInfo.next;
							}
							actionInfo.next = info.next;
							actionInfo.callBackInfos = info.callBackInfos;
							if(this._actionInfo == info)
							{
								this._actionInfo = expandAction;
							}
							else
							{
								actionInfo = this._actionInfo;
								while(actionInfo != null)
								{
									if(actionInfo.next == this._currentInfo)
									{
										actionInfo.next = expandAction;
										break;
									}
									actionInfo = actionInfo.next;
								}
							}
							this._currentInfo = expandAction;
							break;
						}
						case 23:
							this._memberInfo.DispatchEvent(new MemberInfoEvent("play_sound", info));
							break;
					}
					break;
			}
		}
		
		protected virtual void SetActionDelegate(ActionInfo actionInfo)
		{
			actionInfo.SetNextDelegate(this.GoToNextAction);
		}
		
		/// <summary>
		/// Becomes null after the last step, after which no further step is started.
		/// </summary>
		private void GoToNextAction()
		{
			this._currentInfo = this._currentInfo.next;
		}
		
		public virtual void Reset()
		{
			this.SetStateInit();
			for(ActionInfo actionInfo = this._actionInfo; actionInfo != null; actionInfo = actionInfo.next)
			{
				actionInfo.Reset();
			}
		}
		
		public virtual bool finish
		{
			get
			{
				return this.state == 3;
			}
		}
		
		/// <summary>
		/// True when no character step (type 1) is unfinished; an empty chain counts as finished.
		/// </summary>
		public virtual bool atskFinish
		{
			get
			{
				bool result = true;
				for(ActionInfo actionInfo = this._actionInfo; actionInfo != null; actionInfo = actionInfo.next)
				{
					if(actionInfo.type == 1 && actionInfo.state != 3)
					{
						result = false;
						break;
					}
				}
				return result;
			}
		}
		
		public bool weak
		{
			get
			{
				return this._weak;
			}
			set
			{
				this._weak = value;
			}
		}
		
		public virtual int type
		{
			get
			{
				return -1;
			}
		}
		
		public virtual void SetStateInit()
		{
			this._state = 1;
		}
		
		public virtual void SetStateActing()
		{
			this._state = 2;
		}
		
		/// <summary>
		/// Runs once; it marks the package over and every unfinished step over with it.
		/// </summary>
		public virtual void SetStateOver()
		{
			if(this._state != 3)
			{
				this._state = 3;
				for(ActionInfo actionInfo = this._actionInfo; actionInfo != null; actionInfo = actionInfo.next)
				{
					if(actionInfo.state != 3)
					{
						actionInfo.SetStateOver();
					}
				}
			}
		}
		
		public int state
		{
			get
			{
				return this._state;
			}
		}
	}
}
