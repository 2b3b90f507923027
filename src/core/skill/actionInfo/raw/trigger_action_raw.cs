/*
 * Raw nodes for special and trigger actions: target blink and move, burst pause and play, camera
 * shake, repeated creation, sound and summon. Fields are filled by name by SkillActionParser, and
 * constructors provide offsets and curves so missing keys leave empty defaults.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class BlinkTargetActionInfoRaw : ActionInfoRaw
	{
		public float time;
		
		public float minDistance;
		
		public MemberOffset offset = new MemberOffset();
		
		public BlinkTargetActionInfoRaw()
		{
		}
	}
	
	public class BurstPauseActionInfoRaw : ActionInfoRaw
	{
		public BurstPauseActionInfoRaw()
		{
		}
	}

	public class BurstPlayActionInfoRaw : ActionInfoRaw
	{
		public BurstPlayActionInfoRaw()
		{
		}
	}

	public class CameraShakeActionInfoRaw : ActionInfoRaw
	{
		public float time;
		
		public int hz;
		
		public float intensity;

		/// <summary>
		/// JSON object keys arrive as strings; ParseDictionary converts them, so {"3": true}
		/// becomes the entry 3 → true.
		/// </summary>
		public Dictionary<int, bool> d2ds = new Dictionary<int, bool>();

		public CameraShakeActionInfoRaw()
		{
		}
	}
	
	/// <summary>
	/// Derives from CreateActionInfoRaw, so actionRaw holds the action created repeatedly, and the
	/// effect id walk visits it.
	/// </summary>
	public class ContinouseActionInfoRaw : CreateActionInfoRaw
	{
		public float continueTime;
		
		public float interval;
		
		public ContinouseActionInfoRaw()
		{
		}
	}
	
	public class MoveTargetActionInfoRaw : ActionInfoRaw
	{
		public float time;

		public float yOffset;

		public MemberOffset offset;

		public AnimationCurve sCurve;

		public AnimationCurve yCurve;

		public MoveTargetActionInfoRaw()
		{
			this.offset = new MemberOffset();
			this.sCurve = new AnimationCurve();
			this.yCurve = new AnimationCurve();
		}
	}

	public class SoundActionInfoRaw : ActionInfoRaw
	{
		public int soundId;

		public SoundActionInfoRaw()
		{
		}
	}

	public class SummonActionInfoRaw : ActionInfoRaw
	{
		public MemberOffset offset;

		public SummonActionInfoRaw()
		{
			this.offset = new MemberOffset();
		}
	}
}
