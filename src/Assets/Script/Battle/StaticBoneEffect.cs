/*
 * Attaches an effect to a named bone of a member's view with the given local position, rotation
 * and scale, and reports its normalized time as an animation-time condition until that reaches 1.
 * Config must supply the member before InitialEffect runs.
 */
using UnityEngine;

namespace Battle
{
    public class StaticBoneEffect : Effect<StaticBoneEffectActionInfo>
    {
	    public StaticBoneEffect (StaticBoneEffectActionInfo effectInfo)
            :base(effectInfo)
        {

        }

        private Member _member;

        private float   tick;

        public void Config(Member member)
        {
            _member = member;
        }

        protected override void InitialEffect()
        {
            this.effect.transform.parent = _member.view.transform.Find(info.boneName);

            this.effect.transform.localPosition = info.localPosition;
            this.effect.transform.localRotation = info.localRotation;
            this.effect.transform.localScale = info.localScale;

            tick = 0f;
        }

        protected override bool HandleEffect(int count, float deltaTime)
        {
            tick += deltaTime;
            
            var progress = this.GetNormalizedTime();

            info.InjectCondition(ActionCallBackConditionType.ANIMATION_TIME, progress);

            return progress >= 1f;
        }

        /// <summary>
        /// A positive duration gives elapsed time over duration (1.5 s of 3 s is 0.5); otherwise
        /// the base class timing is used.
        /// </summary>
        protected override float GetNormalizedTime()
        {
            if(info.duration <= 0f)
            {
                return base.GetNormalizedTime();
            }
            return tick / info.duration;
        }

        /// <summary>
        /// The effect is detached from the bone before the base teardown runs.
        /// </summary>
        protected override void DestroyEffect()
        {
            if(this.effect != null)
            {
                this.effect.transform.parent = null;
            }
            base.DestroyEffect();
        }
    }
}
