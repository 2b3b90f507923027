/*
 * Places a collision area effect at a world position and rotation, attaching a CollisionDetecter
 * that gets this action's info. With follow set it re-applies info.locate and rotation every
 * frame, and it reports normalized time as an animation-time condition, finishing once that
 * reaches 1.
 */
using UnityEngine;

namespace Battle
{
    /// <summary>
	/// 3D碰撞区域特效管理
	/// </summary>
	public class StaticCollideEffect : Effect<StaticCollideEffectActionInfo>
	{
	    public StaticCollideEffect (StaticCollideEffectActionInfo effectInfo)
            :base(effectInfo)
        {
           
        }

		protected override void InitialEffect ()
		{
			CollisionDetecter detecter = effect.AddComponent<CollisionDetecter>();
			detecter.collisionInfo = info;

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
			// Following runs before timing, so the area is placed for this frame before progress
			// is reported.
			TargetFollow();

			this.tick += deltaTime;

            var progress = this.GetNormalizedTime();

			info.InjectCondition(ActionCallBackConditionType.ANIMATION_TIME, progress);

			return progress >= 1f;
		}

        /// <summary>
        /// A positive duration gives elapsed time over duration; otherwise the base class timing
        /// applies.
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
