/*
 * Wraps a callback that runs at most once per assignment.
 */
using Interface;
using System;
using System.Collections.Generic;
namespace Battle
{
	public class DelegateActionInfo : ActionInfo
	{
		private Action _func;
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public override int detailType
		{
			get
			{
				return 13;
			}
		}
		public Action func
		{
			set
			{
				this._func = value;
			}
		}
		public DelegateActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		public DelegateActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public void Invoke()
		{
			if (this._func != null)
			{
				this._func();
				// Cleared after the call, so a second Invoke does nothing until func is set again.
				this._func = null;
			}
		}
	}
}
