/*
 * Carries per-kind flags that the other packages' Merge methods read. The walk, move, be-hit, Atsk
 * and burst packages each check their own flag, while killDead and killWin always return false.
 */
namespace Battle
{
	public class KillActionPackage : ActionPackage
	{
		private bool _killWalk;
		private bool _killMove;
		private bool _killBeHit;
		private bool _killAtsk;
		private bool _killBurst;
		public override int type
		{
			get
			{
				return 10000;
			}
		}
		public bool killWalk
		{
			get
			{
				return this._killWalk;
			}
			set
			{
				this._killWalk = value;
			}
		}
		public bool killMove
		{
			get
			{
				return this._killMove;
			}
			set
			{
				this._killMove = value;
			}
		}
		public bool killBeHit
		{
			get
			{
				return this._killBeHit;
			}
			set
			{
				this._killBeHit = value;
			}
		}
		public bool killAtsk
		{
			get
			{
				return this._killAtsk;
			}
			set
			{
				this._killAtsk = value;
			}
		}
		public bool killBurst
		{
			get
			{
				return this._killBurst;
			}
			set
			{
				this._killBurst = value;
			}
		}
		/// <summary>
		/// Fixed at false, with no setter.
		/// </summary>
		public bool killDead
		{
			get
			{
				return false;
			}
		}
		public bool killWin
		{
			get
			{
				return false;
			}
		}
		public KillActionPackage(MemberInfo memberInfo) : base(memberInfo)
		{
		}
		/// <summary>
		/// Anything merged into a kill package stops it.
		/// </summary>
		public override ActionPackage Merge(ActionPackage actionPackage)
		{
			return base.StopBy(actionPackage);
		}
	}
}
