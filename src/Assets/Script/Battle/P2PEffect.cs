/*
 * Flies a projectile effect from info.from to info.to at a fixed speed, tilting its heading each
 * frame so its height follows info.yCurve across the trip. Progress is the distance covered along
 * the flat start-to-target direction (the full direction when yOffset is negative), mapped onto
 * the curve's key range, and the slope between successive curve samples sets the tilt. With follow
 * set, the target is re-read every frame and, past the curve's end, the projectile homes straight
 * in. On reaching the target it reports a position condition and a fly-over dependency and
 * finishes.
 */
using UnityEngine;

namespace Battle
{
    public class P2PEffect : Effect<P2PEffectActionInfo>
    {
	    public P2PEffect (P2PEffectActionInfo effectInfo)
            :base(effectInfo)
        {

        }

        private Vector3     from;
        private Vector3     to;
        private float       speed;
        private bool        follow;
        
        private Vector3     dir;
        private Vector3     vvn;
        private Vector3     velocity;

        private Transform   transform;
        private AnimationCurve yCurve;
        private float       yOffset;
        private Keyframe    yKey;
        private Keyframe    yMinKey;
        private Keyframe    yMaxKey;

        private bool        isFirstFly;


        protected override void InitialEffect()
        {
            from = info.from;
            to = info.to;
            speed = info.speed;
            follow = info.follow;

            transform = this.effect.transform;
            transform.position = from;

            yCurve = info.yCurve;
            yOffset = info.yOffset;

            // Starting min at time 1 and max at time 0 makes the scan pick the curve's earliest
            // and latest keys.
            yMinKey.time = 1; 
            yMaxKey.time = 0;

            for(int i = yCurve.length - 1; i >= 0; i--) 
            {
                if(yCurve[i].time <= yMinKey.time)
                {
                    yMinKey = yCurve[i];
                }

                if(yCurve[i].time >= yMaxKey.time)
                {
                    yMaxKey = yCurve[i];
                }
            }
            
            yKey = yMinKey;

            // The first Fly call from InitialEffect only sets velocity and facing; isFirstFly
            // stops it moving, so the projectile starts exactly at from.
            isFirstFly = true;

            CaculateDir();
            HandleEffect(1, 0.04f);
        }

        protected override bool HandleEffect(int count, float deltaTime)
        {
            if(this.effect == null || this.Fly(count, deltaTime))
            {
                return true;
            }
            return false;
        }

        private bool Fly(int count, float deltaTime)
        {
            if(follow)
            {
                to = info.to;
                this.CaculateDir();
            }

            // Maps distance travelled onto curve time: 5 of 10 units with keys at 0 and 1 gives
            // 0.5.
            float progress = Vector3.Project(transform.position - from, vvn).magnitude / dir.magnitude;
            progress = yMinKey.time + progress * (yMaxKey.time - yMinKey.time);

            // Progress still before the last sampled point keeps the previous velocity.
            var isEarly = progress < yKey.time;

            var isLate = progress > yMaxKey.time;

            // Past the last key, a following projectile homes in at full speed; otherwise the
            // flight ends here.
            if(isLate) {
                if(follow)
                {
                    velocity = (to - transform.position).normalized * speed * deltaTime;    
                }
                else {
                    info.InjectCondition(ActionCallBackConditionType.POSITION, true);
                    info.InjectSingleDepend(new ActionDependInfo(ActionDependType.FLY_OVER), transform.position, true);
                    return true;
                }
            }
            else {
                progress = isLate ? yMaxKey.time : progress;

                Keyframe _cur_yKey = new Keyframe(progress, yCurve.Evaluate(progress));

                if(!isEarly)
                {            
                    var a = 0f;
                    // At the very start both samples coincide and the slope would be zero, so the
                    // curve is sampled deltaTime further on instead.
                    if(yKey.time == yMinKey.time && yKey.time == _cur_yKey.time)
                    {
                        Keyframe addTimeKey_yKey = new Keyframe();
                        addTimeKey_yKey.time = yKey.time + deltaTime;
                        addTimeKey_yKey.value = yCurve.Evaluate(addTimeKey_yKey.time);

                        a = CaculateAngle(yKey, addTimeKey_yKey);
                    }
                    else {
                        a = CaculateAngle(yKey, _cur_yKey);
                    }

                    Vector3 axis = Vector3.Cross(vvn, Vector3.up);

                    // velocity is a per-frame displacement: the flat direction tilted by the slope
                    // angle about the horizontal axis perpendicular to it, times speed and
                    // deltaTime.
                    velocity = Quaternion.AngleAxis(a, axis) * vvn * speed * deltaTime;
                }

                yKey = _cur_yKey;
            }

            // Finishes when the target is nearer than one step.
            if((to - transform.position).magnitude < velocity.magnitude) {
                info.InjectCondition(ActionCallBackConditionType.POSITION, true);
                info.InjectSingleDepend(new ActionDependInfo(ActionDependType.FLY_OVER), transform.position, true);
                return true;
            }

            transform.forward = velocity;

            if(this.isFirstFly)
            {
                isFirstFly = false;
            }
            else {
                transform.position += velocity;
            }
            
            return false;
        }

        private void CaculateDir()
        {
            dir = to - from;

            if(yOffset >= 0)
            {
                dir.y = 0f;
            }
            vvn = dir.normalized;
        }

        /// <summary>
        /// Slope angle in degrees between two curve samples. With yOffset &gt;= 0 both axes are
        /// scaled to world units: samples 0.1 apart in time and 0.2 in value, with yOffset 5 and a
        /// 10-unit trip, give atan2(1, 1) = 45°.
        /// </summary>
        private float CaculateAngle(Keyframe current, Keyframe next)
        {
            float x = next.time - current.time;
            float y = next.value - current.value;

            if(yOffset >= 0)
            {
                y *= yOffset;
                x *= dir.magnitude;
            }

            return (float)(System.Math.Atan2(y, x) / System.Math.PI * 180); 
        }
    }
}
