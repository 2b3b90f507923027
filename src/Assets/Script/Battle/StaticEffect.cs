/*
 * Shows an effect without collision at a world position and rotation, optionally tracking
 * info.locate each frame, and reports its normalized time as an animation-time condition until
 * that reaches 1.
 */
using UnityEngine;

namespace Battle
{
    public class StaticEffect : Effect<StaticEffectActionInfo>
    {
	    public StaticEffect (StaticEffectActionInfo effectInfo)
            :base(effectInfo)
        {

        }

		protected override void InitialEffect ()
		{
			effect.transform.position = info.locate;
			effect.transform.rotation = info.rotation;
			if (info.scale)
			{
				effect.transform.localScale = info.localScale;
			}
			this.tick = 0f;
		}

		private float   tick;

		protected override bool HandleEffect (int count, float deltaTime)
		{
			TargetFollow();

			this.tick += deltaTime;

			var percent = this.GetNormalizedTime();
			
			info.InjectCondition(ActionCallBackConditionType.ANIMATION_TIME, percent);

			return percent >= 1F;
		}

		/// <summary>
		/// Falls back to the base timing when duration is zero or negative; duration 2 after 0.5 s
		/// gives 0.25.
		/// </summary>
		protected override float GetNormalizedTime()
		{
			if(info.duration <= 0f)
			{
				return base.GetNormalizedTime();
			}
			return tick / info.duration;
		}

		private void TargetFollow()
		{
			if(info.follow) 
			{
				effect.transform.position = info.locate;
				effect.transform.rotation = info.rotation;				
			}
		}
	}
}
