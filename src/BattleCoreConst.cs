/*
 * Defines integer walk-state constants and an exception that carries a type string beside its
 * message.
 */
using System;

namespace Battle
{
	public class WalkState
	{		
		public const int INIT = 0;
		
		public const int STILL = 1;

		public const int WALKING = 2;
	}

	public class BattleException : Exception
	{
		public string type;

		public BattleException (string type, string message = null) : base (message)
		{
			this.type = type;
		}
	}

}
