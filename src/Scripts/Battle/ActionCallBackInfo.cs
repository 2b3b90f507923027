/*
 * Holds one trigger for an action step: a numbered condition with a target value, plus what to do
 * once it holds (a callback type and an optional action). The owner feeds in current values and
 * polls canCallBack. That getter latches true once the condition is met. After the owner sets
 * hasCallBack the trigger stays spent until Reset clears both flags and the current value.
 */
using System;

namespace Battle
{
	public class ActionCallBackInfo
	{
		/// <summary>
		/// Picks the test in canCallBack: 1 is numeric at-least, 2 is boolean equality, 3 always
		/// passes; any other value only becomes callable through SetCanCallBack.
		/// </summary>
		private int _conditionType;
		private object _conditionVal;
		private object _currentVal;
		private bool _canCallBack;
		private bool _hasCallBack;
		private int _callBackType;
		private ActionInfo _callBackAction;

		/// <summary>
		/// Condition 0 never passes in canCallBack, so a trigger built this way fires only when
		/// forced through SetCanCallBack.
		/// </summary>
		public ActionCallBackInfo()
		{
			this._conditionType = 0;
			this._callBackType = 0;
		}
		
		public ActionCallBackInfo(int conditionType, object conditionVal)
		{
			this._conditionType = conditionType;
			this._conditionVal = conditionVal;
		}
		
		public void ConfigCallBack(int callBackType, ActionInfo callBackAction = null)
		{
			this._callBackType = callBackType;
			this._callBackAction = callBackAction;
		}
		
		public int conditionType
		{
			get
			{
				return this._conditionType;
			}
		}
		
		public int callBackType
		{
			get
			{
				return this._callBackType;
			}
		}
		
		public ActionInfo callBackAction
		{
			get
			{
				return this._callBackAction;
			}
		}
		
		public object currentVal
		{
			set
			{
				this._currentVal = value;
			}
		}
		
		public bool hasCallBack
		{
			set
			{
				this._hasCallBack = value;
			}
		}
		
		/// <summary>
		/// The getter tests and latches. For example, condition 1 with conditionVal "3" and
		/// currentVal 5 compares 5 &gt;= 3, sets _canCallBack, and keeps returning true until
		/// hasCallBack is set.
		/// </summary>
		public bool canCallBack
		{
			get
			{
				if(!this._hasCallBack && !this._canCallBack)
				{
					bool flag = false;
					switch(this._conditionType)
					{
						case 1:
							if(this._currentVal != null)
							{
								// Both sides go through ToString and Single.Parse, so ints, floats
								// and numeric strings compare alike.
								flag = Single.Parse(this._currentVal.ToString()) >= Single.Parse(this._conditionVal.ToString());
							}
							break;
						case 2:
							if(this._currentVal != null)
							{
								flag = (bool)this._currentVal == (bool)this._conditionVal;
							}
							break;
						case 3:
							flag = true;
							break;
					}
					if(flag)
					{
						this.SetCanCallBack();
					}
				}
				return !this._hasCallBack && this._canCallBack;
			}
		}
		
		/// <summary>
		/// After the trigger has fired this does nothing; only Reset re-arms it.
		/// </summary>
		public void SetCanCallBack()
		{
			if(!this._hasCallBack && !this._canCallBack)
			{
				this._canCallBack = true;
			}
		}
		
		public void Reset()
		{
			this._canCallBack = this._hasCallBack = false;
			this._currentVal = null;
		}
	}
}
