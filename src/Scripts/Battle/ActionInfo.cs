/*
 * One step in a linked chain of actions, with state 1 init, 2 acting, 3 over, and a list of
 * triggers. The package running the chain installs a next delegate and an extra delegate.
 * TryCallBack fires met triggers: type 1 moves the package to the following step, and type 2 hands
 * the trigger's action to the extra delegate. Fields marked DynamicDepend are filled by reflection
 * from a DynamicInfo, using the slot at the attribute's index. InjectRecursion spreads this
 * through the chain and the callback actions, and InjectSingleDepend pushes one value down the
 * chain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Battle
{
	public class ActionInfo : IActionInfo
	{
		private int _state;
		private ActionInfo _next;
		private List<ActionCallBackInfo> _callBackInfos;
		private Action _nextAction;
		private Action<ActionInfo> _extraAction;
		private ActionDependInfo[] _dependInfos;
		/// <summary>
		/// Stays 1 unless dependency injection finds an active skill and copies its play speed.
		/// </summary>
		private float _playSpeed;
		protected DynamicInfo _dynamicInfo;

		public ActionInfo(List<ActionCallBackInfo> callBackInfos = null)
		{
			this._callBackInfos = callBackInfos;
			this._state = 1;
			this._playSpeed = 1f;
		}
		
		public ActionInfo(ActionCallBackInfo callBackInfo)
		{
			this._callBackInfos = new List<ActionCallBackInfo>();
			this._callBackInfos.Add(callBackInfo);
			this._state = 1;
			this._playSpeed = 1f;
		}
		
		public ActionInfo next
		{
			get
			{
				return this._next;
			}
			set
			{
				this._next = value;
			}
		}
		
		public List<ActionCallBackInfo> callBackInfos
		{
			get
			{
				return this._callBackInfos;
			}
			set
			{
				this._callBackInfos = value;
			}
		}
		
		/// <summary>
		/// Walks to the last step and swaps that step's type-1 trigger for the new one. The new
		/// trigger then decides when the chain moves on to nextActionInfo.
		/// </summary>
		public void AppendNext(ActionInfo nextActionInfo, ActionCallBackInfo nextCallBackInfo)
		{
			ActionInfo actionInfo = this;
			while(actionInfo.next != null)
			{
				actionInfo = actionInfo.next;
			}
			actionInfo.ReplaceNextCallBackInfo(nextCallBackInfo);
			actionInfo.next = nextActionInfo;
		}
		
		public void SetNextDelegate(Action action)
		{
			this._nextAction = action;
		}
		
		public void SetExtraDelegate(Action<ActionInfo> extraAction)
		{
			this._extraAction = extraAction;
		}
		
		/// <summary>
		/// Scanning from the end, removes only the first type-1 trigger it finds, then appends the
		/// new one; type-2 triggers stay. A null list is created first.
		/// </summary>
		public void ReplaceNextCallBackInfo(ActionCallBackInfo callBackInfo)
		{
			if(this._callBackInfos == null)
			{
				this._callBackInfos = new List<ActionCallBackInfo>();
			}
			for(int i = this._callBackInfos.Count - 1; i >= 0; i--)
			{
				if(this._callBackInfos[i].callBackType == 1)
				{
					this._callBackInfos.RemoveAt(i);
					break;
				}
			}
			this._callBackInfos.Add(callBackInfo);
		}
		
		/// <summary>
		/// Condition 4 means the step is over: once state is 3 it is latched directly. Every
		/// trigger that reads true fires once and is marked spent, so it does not fire again until
		/// Reset.
		/// </summary>
		public void TryCallBack()
		{
			if(this._callBackInfos!=null)
			{
				for(int i = this._callBackInfos.Count - 1; i >= 0; i--)
				{
					if(this._callBackInfos[i].conditionType == 4 && this.state == 3)
					{
						this._callBackInfos[i].SetCanCallBack();
					}
					if(this._callBackInfos[i].canCallBack)
					{
						switch(this._callBackInfos[i].callBackType)
						{
							case 1:
								this._nextAction();
								break;
							case 2:
								this._extraAction(this._callBackInfos[i].callBackAction);
								break;
						}
						this._callBackInfos[i].hasCallBack = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Only stores the value on triggers of that condition type; the check runs at their next
		/// canCallBack read.
		/// </summary>
		public void InjectCondition(int type, object val)
		{
			if(this._callBackInfos!=null)
			{
				foreach(ActionCallBackInfo current in this._callBackInfos)
				{
					if(current.conditionType == type)
					{
						current.currentVal = val;
					}
				}
			}
		}
		
		/// <summary>
		/// Forces every trigger callable whatever its condition; triggers already spent stay spent.
		/// </summary>
		public void SetCanCallBack()
		{
			if(this._callBackInfos!=null)
			{
				foreach(ActionCallBackInfo current in this._callBackInfos)
				{
					current.SetCanCallBack();
				}
			}
		}
		
		public void Reset()
		{
			this.SetStateInit();
			if(this._callBackInfos!=null)
			{
				foreach(ActionCallBackInfo current in this._callBackInfos)
				{
					current.Reset();
				}
			}
		}
		
		/// <summary>
		/// Detaching next ends the chain at this step; ActionPackage.Break uses this on the current
		/// step.
		/// </summary>
		public void Clear()
		{
			this._callBackInfos = null;
			this._next = null;
		}
		
		public ActionDependInfo[] dependInfos
		{
			get
			{
				return this._dependInfos;
			}
			set
			{
				this._dependInfos = value;
			}
		}
		
		/// <summary>
		/// A null DynamicInfo skips all injection but is still stored. Without depend slots no
		/// field is filled and play speed is not read, yet next and the callback actions are still
		/// visited. A field is set only when its type equals the resolved object's runtime type
		/// exactly. A named init method instead receives (slot, value).
		/// </summary>
		public void InjectRecursion(DynamicInfo dynamicInfo)
		{
			if(dynamicInfo != null)
			{
				if(this._dependInfos!=null)
				{
					FieldInfo[] fields = base.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					FieldInfo[] array = fields;
					for(int i = 0; i < array.Length; i++)
					{
						FieldInfo fieldInfo = array[i];
						object[] customAttributes = fieldInfo.GetCustomAttributes(typeof(DynamicDependAttribute), false);
						if(customAttributes != null && customAttributes.Length > 0)
						{
							DynamicDependAttribute dynamicDependAttribute = customAttributes[0] as DynamicDependAttribute;
							// The attribute index picks the slot; for example, [DynamicDepend(1,
							// null)] reads _dependInfos[1].
							ActionDependInfo info = this._dependInfos[dynamicDependAttribute.index];
							object obj = dynamicInfo.FindDepend(info);
							if(fieldInfo.FieldType.Equals(obj.GetType()))
							{
								if(dynamicDependAttribute.initialMethodName!=null)
								{
									MethodInfo method = base.GetType().GetMethod(dynamicDependAttribute.initialMethodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
									if(method!=null)
									{
										method.Invoke(this, new object[]
										{
											info,
											obj
										});
									}
								}
								else
								{
									fieldInfo.SetValue(this, obj);
								}
							}
						}
					}
					IActiveSkillInfo activeSkillInfo = dynamicInfo.FindDepend(new ActionDependInfo(4)) as IActiveSkillInfo;
					if(activeSkillInfo!=null)
					{
						this._playSpeed = activeSkillInfo.playSpeed;
					}
				}
				if(this._next!=null)
				{
					this._next.InjectRecursion(dynamicInfo);
				}
				if(this._callBackInfos!=null)
				{
					foreach(ActionCallBackInfo current in this._callBackInfos)
					{
						if(current.callBackAction!=null)
						{
							current.callBackAction.InjectRecursion(dynamicInfo);
						}
					}
				}
			}
			this._dynamicInfo = dynamicInfo;
		}
		
		/// <summary>
		/// Only the head call writes the value into the shared DynamicInfo; calls down next pass
		/// false. Slots are matched with Equals, so a type-2 slot needs the exact index, and
		/// callback actions are not visited.
		/// </summary>
		public void InjectSingleDepend(ActionDependInfo info, object temp, bool head = true)
		{
			if(head && this._dynamicInfo!=null)
			{
				this._dynamicInfo.InjectDepend(info, temp);
			}
			if(this._dependInfos!=null)
			{
				FieldInfo[] fields = base.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				FieldInfo[] array = fields;
				for(int i = 0; i < array.Length; i++)
				{
					FieldInfo fieldInfo = array[i];
					object[] customAttributes = fieldInfo.GetCustomAttributes(typeof(DynamicDependAttribute), false);
					if(customAttributes != null && customAttributes.Length > 0)
					{
						DynamicDependAttribute dynamicDependAttribute = customAttributes[0] as DynamicDependAttribute;
						ActionDependInfo actionDependInfo = this._dependInfos[dynamicDependAttribute.index];
						if(actionDependInfo.Equals(info) && fieldInfo.FieldType.Equals(temp.GetType()))
						{
							if(dynamicDependAttribute.initialMethodName!=null)
							{
								MethodInfo method = base.GetType().GetMethod(dynamicDependAttribute.initialMethodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
								if(method!=null)
								{
									method.Invoke(this, new object[]
									{
										actionDependInfo,
										temp
									});
								}
							}
							else
							{
								fieldInfo.SetValue(this, temp);
							}
						}
					}
				}
			}
			if(this._next != null)
			{
				this._next.InjectSingleDepend(info, temp, false);
			}
		}
		
		/// <summary>
		/// Builds next recursively through ParseToAction. Old depend slots are dropped even when
		/// the raw data lists none.
		/// </summary>
		public virtual void SetRaw(ActionInfoRaw raw)
		{
			if(raw.next != null)
			{
				this._next = raw.next.ParseToAction();
			}
			this._dependInfos = null;
			ActionDependInfoRaw[] array = raw.depends;
			if(array != null && array.Length > 0)
			{
				this._dependInfos = new ActionDependInfo[array.Length];
				for(int i = this._dependInfos.Length - 1; i >= 0; i--)
				{
					this._dependInfos[i] = new ActionDependInfo(array[i].type, array[i].index);
				}
			}
		}
		
		/// <summary>
		/// Steps that return true are stopped by ActionPackage.Break; the rest keep running.
		/// </summary>
		public virtual bool isDependOnCaster
		{
			get
			{
				return false;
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
		
		public virtual void SetStateOver()
		{
			this._state = 3;
		}
		
		public int state
		{
			get
			{
				return this._state;
			}
		}
		
		public float playSpeed
		{
			get
			{
				return this._playSpeed;
			}
		}
		
		/// <summary>
		/// ActionPackageBase.DoAction dispatches on this number and detailType; -1 matches no case.
		/// </summary>
		public virtual int type
		{
			get
			{
				return -1;
			}
		}
		
		public virtual int detailType
		{
			get
			{
				return -1;
			}
		}
	}
}
