/*
 * Moves an effect from info.from toward info.to at info.speed units per second and attaches a
 * CollisionDetecter fed with info. It finishes with a position condition on arrival or when
 * info.time runs out.
 */
using UnityEngine;

namespace Battle
{
    public class P2CEffect : Effect<P2CEffectActionInfo>
    {
        public P2CEffect (P2CEffectActionInfo effectInfo)
            :base(effectInfo)
        {

        }

        private float tick;

        protected override void InitialEffect()
        {
            CollisionDetecter detecter = effect.AddComponent<CollisionDetecter>();
            detecter.collisionInfo = info;
            effect.transform.position = info.from;
            tick = 0f;
        }

        protected override bool HandleEffect(int count, float deltaTime)
        {
            tick += deltaTime;
            Vector3 dir = info.to - effect.transform.position;
            float step = info.speed * deltaTime;
            // Snaps to the target when this tick's step would reach or pass it. For example, speed
            // 10 and deltaTime 0.1 give a step of 1, so a remaining distance of 0.8 arrives. An
            // info.time of 0 or less disables the timeout.
            if (dir.magnitude <= step || (info.time > 0f && tick >= info.time))
            {
                effect.transform.position = info.to;
                info.InjectCondition(ActionCallBackConditionType.POSITION, true);
                return true;
            }
            effect.transform.forward = dir;
            effect.transform.position += dir.normalized * step;
            return false;
        }
    }
}
