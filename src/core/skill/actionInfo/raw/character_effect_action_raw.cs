/*
 * Holds the raw data for move, rotate, scale, blink, blink back and swap actions as plain tuning
 * fields that SkillActionParser fills by name. Constructors create the offsets and curves so that
 * a missing JSON key leaves an empty default instead of null. A key that is present replaces the
 * default object.
 */
using UnityEngine;

namespace Battle
{
	public class BlinkActionInfoRaw : CharacterEffectActionInfoRaw
	{
		public float time;
		
		public float minDistance;
		
		public MemberOffset offset = new MemberOffset();

		public BlinkActionInfoRaw()
		{
		}
	}
	
	/// <summary>
	/// Derives directly from ActionInfoRaw, while the selector still returns it for
	/// CharacterEffectActionType.BLINK_BACK.
	/// </summary>
	public class BlinkBackActionInfoRaw : ActionInfoRaw
	{
		public float time;
		
		public float minDistance;

		public BlinkBackActionInfoRaw()
		{
		}
	}

	public class CharacterEffectActionInfoRaw : ActionInfoRaw
	{
		public CharacterEffectActionInfoRaw()
		{
		}
	}

	public class MoveActionInfoRaw : CharacterEffectActionInfoRaw
	{
		public float time;

		public float yOffset;

		public MemberOffset offset;

		public AnimationCurve sCurve;

		public AnimationCurve yCurve;

		public MoveActionInfoRaw()
		{
			this.offset = new MemberOffset();
			this.sCurve = new AnimationCurve();
			this.yCurve = new AnimationCurve();
		}
	}
	
	public class RotateActionInfoRaw : CharacterEffectActionInfoRaw
	{
		public MemberOffset offset;

		public RotateActionInfoRaw()
		{
			this.offset = new MemberOffset();
		}
	}
	
	public class ScaleActionInfoRaw : CharacterEffectActionInfoRaw
	{
		public float speed;

		public float scale;

		public ScaleActionInfoRaw()
		{
		}
	}
	
	/// <summary>
	/// Returned for SpecialActionType.SWAP, not for a character effect type.
	/// </summary>
	public class SwapActionInfoRaw : ActionInfoRaw
	{
		public float time;

		public SwapActionInfoRaw()
		{
		}
	}
}
