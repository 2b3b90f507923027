/*
 * Stretches an effect between info.from and info.to. It places the effect at from, points it along
 * to minus from and sets its z scale to that distance. It then reports progress as an
 * animation-time condition until progress reaches 1.
 */
using UnityEngine;

namespace Battle
{
    public class JointEffect : Effect<JointEffectActionInfo>
    {
        public JointEffect (JointEffectActionInfo effectInfo)
            :base(effectInfo)
        {

        }

        private float tick;

        protected override void InitialEffect()
        {
            tick = 0f;
            Joint();
        }

        protected override bool HandleEffect(int count, float deltaTime)
        {
            tick += deltaTime;
            // The endpoints are re-read each tick, so the effect follows from and to if they
            // change.
            Joint();
            float progress = GetNormalizedTime();
            info.InjectCondition(ActionCallBackConditionType.ANIMATION_TIME, progress);
            return progress >= 1f;
        }

        protected override float GetNormalizedTime()
        {
            // When info.time is above 0, progress is tick divided by time; for example, tick 1.5
            // and time 3 give 0.5. Otherwise the EffectPlayInfo timer is used.
            if (info.time <= 0f)
            {
                return base.GetNormalizedTime();
            }
            return tick / info.time;
        }

        private void Joint()
        {
            Vector3 from = info.from;
            Vector3 dir = info.to - from;
            effect.transform.position = from;
            // A zero-length span keeps the previous facing and collapses the z scale to 0.
            if (dir.magnitude > 0f) effect.transform.forward = dir;
            Vector3 scale = effect.transform.localScale;
            scale.z = dir.magnitude;
            effect.transform.localScale = scale;
        }
    }
}
