/*
 * Raw nodes for visual effects keyed by effectId: static, static collide, point to point, point to
 * character, joint and bone attached. GetSkillEffectIdsFromRaw collects effectId from any node
 * deriving from EffectActionInfoRaw. Constructors set offsets, curves and numeric defaults that
 * remain whenever the JSON omits the key.
 */
using JsonFx.Json;
using UnityEngine;

namespace Battle
{
	public class EffectActionInfoRaw : ActionInfoRaw
	{
		public int effectId;

		public EffectActionInfoRaw()
		{
		}
	}

	public class JointEffectActionInfoRaw : EffectActionInfoRaw
	{
		public float time;
		public MemberOffset fromOffset;
		public MemberOffset toOffset;

		public JointEffectActionInfoRaw()
		{
			this.fromOffset = new MemberOffset();
			this.toOffset = new MemberOffset();
		}
	}

	public class P2CEffectActionInfoRaw : EffectActionInfoRaw
	{
		public float speed;
		
		public float time;
		
		public ActionInfoRaw actionRaw;
		
		public MemberOffset fromOffset;
		
		public MemberOffset toOffset;
		
		public AnimationCurve yCurve;
		
		public int side;

		public P2CEffectActionInfoRaw()
		{
			fromOffset = new MemberOffset();
			toOffset = new MemberOffset();
			yCurve = new AnimationCurve();
			// side defaults to BattleSide.TEAM2.
			side = BattleSide.TEAM2;
		}
	}

	public class P2PEffectActionInfoRaw : EffectActionInfoRaw
	{
		public float speed;

		public MemberOffset fromOffset;

		public MemberOffset toOffset;

		public AnimationCurve yCurve;

		public float yOffset;

		public bool follow;

		public P2PEffectActionInfoRaw()
		{
			this.fromOffset = new MemberOffset();
			this.toOffset = new MemberOffset();
			this.yCurve = new AnimationCurve();
			// yOffset defaults to -1 and follow to true.
			this.yOffset = -1f;
			this.follow = true;
		}
	}
	
	public class StaticBoneEffectActionInfoRaw : EffectActionInfoRaw
	{
		/// <summary>
		/// The bone is referenced by boneName; bone and effect are marked JsonIgnore so JsonFx
		/// serialization skips them.
		/// </summary>
		[JsonIgnore]
		public GameObject bone;
		
		public string boneName;
		
		[JsonIgnore]
		public GameObject effect;
		
		/// <summary>
		/// Parsed as a plain class: {"x":1,"y":2,"z":0} sets the public fields, and
		/// Convert.ChangeType turns the integers into floats.
		/// </summary>
		public Vector3 localPosition;
		
		public Vector3 localRotationEuler;
		
		public Vector3 localScale;
		
		public float duration;
		
		public StaticBoneEffectActionInfoRaw()
		{
			this.localPosition = Vector3.zero;
			this.localRotationEuler = Vector3.zero;
			// Defaults to unit scale, so a missing key keeps the effect at its normal size rather
			// than collapsing it to zero.
			this.localScale = new Vector3(1f, 1f, 1f);
			this.duration = -1f;
		}
	}

	public class StaticCollideEffectActionInfoRaw : EffectActionInfoRaw
	{
		public bool follow;

		public bool scale;

		public ActionInfoRaw actionRaw;

		public MemberOffset offset;

		public float duration;

		public int side;

		public int eachTimes;

		public StaticCollideEffectActionInfoRaw()
		{
			this.offset = new MemberOffset();
			this.duration = -1f;
			// side defaults to BattleSide.TEAM2 and eachTimes to 1.
			this.side = BattleSide.TEAM2;
			this.eachTimes = 1;
		}
	}

	public class StaticEffectActionInfoRaw : EffectActionInfoRaw
	{
		public bool follow;

		public bool scale;

		public MemberOffset offset;

		public float duration;

		public StaticEffectActionInfoRaw()
		{
			this.offset = new MemberOffset();
			this.duration = -1f;
		}
	}
}
