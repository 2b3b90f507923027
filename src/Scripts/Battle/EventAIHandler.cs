/*
 * An AI handler that holds an event callback for other code to read or replace; it does not
 * override the handler type.
 */
using System;
using Interface.Base;

namespace Battle
{
	public class EventAIHandler : AIHandler
	{
		private Action<IEvent> _eventHandler;
		
		public EventAIHandler()
		{
		}
		
		public Action<IEvent> eventHandler
		{
			get
			{
				return this._eventHandler;
			}
			
			set
			{
				this._eventHandler = value;
			}
		}
	}
}
