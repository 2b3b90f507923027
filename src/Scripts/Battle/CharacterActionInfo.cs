/*
 * Base for steps a member plays as character actions; type 1 makes ActionPackageBase pass them to
 * DoCharacterAction. It adds a clamp value, a loop counter and a loop total (both starting at 1),
 * and a weak flag a weak package can switch on. Immediately and looping default to false for
 * subclasses to override.
 */
using System.Collections.Generic;

namespace Battle
{
	public class CharacterActionInfo : ActionInfo
	{
		private float _clamp;
		private bool _waak;
		private int _loopCount;
		/// <summary>
		/// AtskActionInfo sets this from its raw loop times.
		/// </summary>
		private int _loopTimes;
		
		public CharacterActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
			this._clamp = 0f;
			this._loopCount = 1;
			this._loopTimes = 1;
		}
		
		public CharacterActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
			this._clamp = 0f;
			this._loopCount = 1;
			this._loopTimes = 1;
		}
		
		public float clamp
		{
			get
			{
				return this._clamp;
			}
			set
			{
				this._clamp = value;
			}
		}
		
		public int loopCount
		{
			get
			{
				return this._loopCount;
			}
			set
			{
				this._loopCount = value;
			}
		}
		
		public int loopTimes
		{
			get
			{
				return this._loopTimes;
			}
			set
			{
				this._loopTimes = value;
			}
		}
		
		public bool weak
		{
			get
			{
				return this._waak;
			}
			set
			{
				this._waak = value;
			}
		}
		
		public virtual bool immediately
		{
			get
			{
				return false;
			}
		}
		
		public virtual bool looping
		{
			get
			{
				return false;
			}
		}
		
		public override int type
		{
			get
			{
				return 1;
			}
		}
	}
}
