/*
 * Drives one battle member's movement: MemberPath is the Unity component that owns a PathWalk
 * (walking toward a target, with avoidance of other members) and a PathMove (curve-shaped
 * displacement over a fixed time, for the member's own move or one forced on it by another
 * caster). While playing, each frame steps both paths, which write the new position into the
 * shared MemberInfo, and MemberPath then copies that position onto the GameObject's transform.
 * ConfigInfo must run before ConfigProxy, Walk, Move, speed or Stop, because it creates both
 * paths. Starting a new walk or move first stops the current one, whose interrupt callback marks
 * its action over.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Battle
{
	/// <summary>
	/// 队员寻路
	/// </summary>
	public class MemberPath : MonoBehaviour, IRadio {

		/// <summary>
		/// Slots in _states. PLAY and STOP hold FALSE or TRUE, while the PAUSE slot counts
		/// outstanding pauses.
		/// </summary>
		private const int NEED_UPDATE = 0;
		private const int PLAY = 1;
		private const int PAUSE = 2;
		private const int STOP = 3;
		private const int FALSE = 0;
		private const int TRUE = 1;

		private MemberInfo 		_info;
        private PathWalk        _pathWalk;
        private PathMove        _pathMove;
		/// <summary>
		/// Position last pushed to the transform; used to tell whether the path code moved the
		/// member since the previous frame.
		/// </summary>
		private Vector3			_lastSyncPosition;
		//状态
		//--{0:是否需要更新状态值,1:播放,2:暂停}
		private int[]		_states;
		//速度系数
		private float 		_speed;
		
		#region override		
		/// <summary>
		/// Every slot starts at zero except NEED_UPDATE, so playing is false and nothing moves
		/// until Play is called.
		/// </summary>
		void Awake () {
			_states = new int[4];
			_states[NEED_UPDATE] = TRUE;
			_speed = 1f;
		}
		
		/// <summary>
		/// Both paths are stepped before the sync so the transform gets this frame's position. If
		/// info.position differs from what was last pushed, the path code moved it and the
		/// transform follows; otherwise the transform is the source and its position is copied back
		/// into info, so moves made directly on the GameObject reach the path code.
		/// </summary>
		void Update () {
            if(this.playing)
            {
    			_pathWalk.Update(1, Time.deltaTime);
    			_pathMove.Update(1, Time.deltaTime);

    			if(!_info.position.Equals(_lastSyncPosition)) {
    				gameObject.transform.position = _info.position;
    				_lastSyncPosition = _info.position;
    			}
    			else {
    				_info.position = gameObject.transform.position;
    			}
            }
		}
		#endregion
		
		#region public
		/// <summary>
		/// 配置信息
		/// </summary>
		public void ConfigInfo(MemberInfo info)
		{
            // Both paths share this MemberInfo and write its position and walk or move state
            // directly.
            _info = info;
            _pathWalk = new PathWalk(_info);
            _pathMove = new PathMove(_info);
		}

        /// <summary>
        /// PathWalk calls Remove on the list this function returns, so that list gets modified;
        /// needs ConfigInfo to have run first.
        /// </summary>
        public void ConfigProxy(System.Func<List<MemberInfo>> listAliveProxy)
        {
            _pathWalk.Config(listAliveProxy);
        }

        /// <summary>
        /// A walk is refused while a PathMove is still playing or while walking is disabled, and a
        /// refused action is marked over at once.
        /// </summary>
        public void Walk(WalkActionInfo actionInfo)
        {
            if(!_pathMove.playing && _info.walkEnable)
            {
                // Stopping first fires the previous walk's interrupt callback, marking that action
                // over, before its callbacks are replaced.
                _pathWalk.Stop();
                _pathWalk.Walk(actionInfo);
                _pathWalk.Play();
            }
            else 
            {
                actionInfo.SetStateOver();
            }
        }

        public void Move(MoveActionInfo actionInfo)
        {
            // The member is the caster when it moves itself, checked against walkEnable; otherwise
            // another caster is moving it, checked against moveEnable.
            bool _foward = actionInfo.caster == _info;
            if((_foward && _info.walkEnable)
            || (!_foward && _info.moveEnable))
            {
                // A new move cancels any walk and the previous move; PathMove.Stop also releases
                // the state counters the previous move raised.
                _pathWalk.Stop();
                _pathMove.Stop();
                _pathMove.Move(actionInfo);
                _pathMove.Play();
            }
            else {
                actionInfo.SetStateOver();
            }
        }
		#endregion

		#region IRadio
		public void Dispose ()
		{
			Stop ();
		}

		public virtual void Update(int count, float deltaTime)
		{

		}
		public virtual void Play()
		{
			state = PLAY;
		}		
		public virtual void Pause()
		{
			state = PAUSE;
		}		
		public virtual void Stop()
		{
            // Clears PLAY and the pause count, then stops both paths, each firing its current
            // action's interrupt callback.
            state = STOP;
            _pathMove.Stop();
            _pathWalk.Stop();
		}		
		/// <summary>
		/// Pauses nest: each Pause while not stopped adds one to the PAUSE counter and each Play
		/// removes one, so PLAY is set only when the counter falls to zero. Example: Pause, Pause,
		/// Play leaves the count at 1 and playing false; a second Play makes it 0 and sets PLAY.
		/// Pause is ignored while stopped, and Stop resets the count.
		/// </summary>
		private int state {
			set {
				switch(value)
				{
					case PLAY:
						this._states[NEED_UPDATE] = FALSE;
						this._states[STOP] = FALSE;
						if((--this._states[PAUSE]) <= FALSE)
						{
							this._states[PLAY] = TRUE;
						}
						break;
					case PAUSE:
						this._states[NEED_UPDATE] = FALSE;
						//如果当前状态为停止则不进行暂停，如果当前状态为播放则停止播放
						if(this._states[STOP] == FALSE)
						{
							this._states[PLAY] = FALSE;
							this._states[PAUSE]++;
						}
						break;
					case STOP:
						this._states[NEED_UPDATE] = FALSE;
						this._states[PLAY] = FALSE;
						this._states[PAUSE] = FALSE;
						this._states[STOP] = TRUE;
						break;
				}
				// Play on an unpaused member drives the PAUSE counter to -1; this loop clamps
				// every slot back to at least zero.
				for(int i = this._states.Length - 1; i >= NEED_UPDATE; i--)
				{
					if(this._states[i] < FALSE)
					{
						this._states[i] = FALSE;
					}
				}
			}
		}

		public virtual float speed {
			get {
				return _speed;
			}
			// Both paths multiply deltaTime by this value; needs ConfigInfo to have run.
			set {
				_speed = value;
				_pathMove.speed = _speed;
				_pathWalk.speed = _speed;
			}
		}
		
		public virtual bool playing {
			get {
                return this._states[PLAY] > FALSE;
			}
		}
		
		public virtual bool pausing {
			get {
                return this._states[PAUSE] > FALSE;
			}
		}
		
		public virtual bool stoping {
			get {
                return this._states[STOP] > FALSE;
			}
		}
		#endregion
	}

    /// <summary>
    /// Moves a member from its current position to a target over a fixed time, with progress shaped
    /// by sCurve and a vertical arc from yCurve scaled by yOffset. It raises MemberInfo state
    /// counters in Move and releases them once in Stop.
    /// </summary>
    public class PathMove : Radio 
    {
        private MemberInfo      info;
        //true表示主动行走，false表示被动行走
        private bool            initiative;
        private Vector3          from;
        private Vector3          to;

        private float           tick;
        private float           time;
        
        private AnimationCurve               sCurve;
        private AnimationCurve               yCurve;
        private float           yOffset;

        private Action          arrival;

        private Action          interrupt;
        
        //----on externally to interrupt
        private Func<bool>      externalIsEnd;

        /// <summary>
        /// True between Move and the first Stop, so Stop releases the counters only once per move
        /// however often it is called.
        /// </summary>
        private bool            stateOn = false;

        public PathMove(MemberInfo info)
        {
            this.info = info;
        }

        public void Move(MoveActionInfo actionInfo)
        {
            this.initiative = actionInfo.caster == info;
            
            this.from = info.position;
            this.to = actionInfo.to;

            this.tick = 0f;
            this.time = actionInfo.time;

            this.sCurve = actionInfo.sCurve;
            this.yCurve = actionInfo.yCurve;
            this.yOffset = actionInfo.yOffset;

            // Arrival reports the position condition and a fly-over dependency at the member's
            // final position.
            this.arrival = () => {
                actionInfo.InjectCondition(ActionCallBackConditionType.POSITION, true);
                actionInfo.InjectSingleDepend(new ActionDependInfo(ActionDependType.FLY_OVER), info.position, true);
            };

            // Runs from Stop whether the move finished or was cut short, so the action is marked
            // over in both cases.
            this.interrupt = () => {
                actionInfo.SetStateOver();
            };

            this.externalIsEnd = () => {
                return actionInfo.state == ActionState.OVER;
            };

            // A move forced by another caster also raises STATE_VIOLENCE, STATE_STIRFRY and
            // STATE_STEERING, and every move raises STATE_TOUCHDOWN. These are increments, not
            // assignments, so several sources can hold the same state at once.
            if(initiative)
            {
                info.walkState = MoveState.MOVING;
            }
            else {
                info.moveState = MoveState.MOVING;
                info[MemberInfo.STATE_VIOLENCE]++;
                info[MemberInfo.STATE_STIRFRY]++;
                info[MemberInfo.STATE_STEERING]++;
            }
            info[MemberInfo.STATE_TOUCHDOWN]++;
            stateOn = true;
        }

        /// <summary>
        /// Ends early if the matching enable flag is off, if walkState or moveState was set back to
        /// STILL, or if the action is already over. Once tick passes time the last step is applied,
        /// tick is clamped to time, arrival fires once and Stop runs.
        /// </summary>
        public override void Update(int count, float deltaTime) 
        {
            if(playing)
            {
                // speed scales elapsed time, so speed 2 finishes a 1-second move in 0.5 seconds.
                deltaTime = deltaTime * speed;
                this.tick += deltaTime;

                if((initiative && (!info.walkEnable || info.walkState == MoveState.STILL))
                || (!initiative && (!info.moveEnable || info.moveState == MoveState.STILL))
                || this.externalIsEnd())
                {
                    this.Stop();
                }
                else if(this.tick > this.time)
                {
                    this.Move(count, deltaTime - (this.tick - this.time));

                    this.tick = this.time;

                    if(this.arrival != null) 
                    {
                        this.arrival();
                        this.arrival = null;
                    }

                    this.Stop();
                }
                else 
                {
                    this.Move(count, deltaTime);
                }
            }
        }

        public override void Stop()
        {
            base.Stop ();
            
            // Undoes exactly what Move raised, chosen by the same initiative flag.
            if(stateOn)
            {
                stateOn = false;
                if(initiative)
                {
                    info.walkState = MoveState.STILL;
                }
                else {
                    info.moveState = MoveState.STILL;
                    info[MemberInfo.STATE_VIOLENCE]--;
                    info[MemberInfo.STATE_STIRFRY]--;
                    info[MemberInfo.STATE_STEERING]--;
                }
                info[MemberInfo.STATE_TOUCHDOWN]--;
            }

            // Also runs after arrival, since arrival clears only its own callback, so a finished
            // move reports arrival and is then marked over.
            if(this.interrupt != null)
            {
                this.interrupt();
                this.interrupt = null;
            }
        }

        /// <summary>
        /// Position is interpolated from the start captured in Move rather than stepped from last
        /// frame. Example: from (0,0,0) to (10,0,0), time 2 and tick 1 give t = 0.5; a linear
        /// sCurve puts x at 5, and with yOffset 3 and yCurve(0.5) = 1, y is 3.
        /// </summary>
        private void Move(int count, float deltaTime)
        {
            var newPosition = this.from + (this.to - this.from) * sCurve.Evaluate(this.tick / this.time);
            newPosition.y = newPosition.y + yOffset * yCurve.Evaluate(this.tick / this.time);

            info.position = newPosition;
        }
    }
    
    /// <summary>
    /// A circle standing for one member or a merged cluster of members in the steering code.
    /// </summary>
    class ObstacleInfo
    {
        public Vector3 position = Vector3.zero;
        public float radius;
    }

    /// <summary>
    /// Walks a member toward a target re-read from the action each frame, at walkSpeed, optionally
    /// turning it to face its motion. With steering enabled, the velocity is pushed away from
    /// members ahead and stripped of any part driving into members it already overlaps.
    /// </summary>
    public class PathWalk : Radio 
    {
        private MemberInfo      info;

        private Func<Vector3>   to;
        private Func<float>     stopDistance;
        private bool            rotate;

        private Action          arrival;

        private Action          interrupt;

        //----on externally to interrupt
        private Func<bool>      externalIsEnd;

        private Func<List<MemberInfo>>  listAliveProxy;

        //----寻路参数
        private const float MAX_AHEAD = 8f; 
        private float           sbcount;
        
        /// <summary>
        /// velocity is the last computed velocity per second; toSteer is the target avoidance push
        /// and currentSteer the smoothed push actually applied.
        /// </summary>
        private Vector3         velocity;
        private Vector3         toSteer;
        private Vector3         currentSteer;

        public PathWalk(MemberInfo info)
        {
            this.info = info;
        }

        public void Config(Func<List<MemberInfo>> listAliveProxy) 
        {
            this.listAliveProxy = listAliveProxy;
        }
        
        public void Walk(WalkActionInfo actionInfo)
        {
            // Target and stop distance are read through closures, so a target that changes in
            // actionInfo is followed every frame.
            this.to = () => { return actionInfo.to; };
            this.stopDistance = () => { return actionInfo.stopDistance; };
            this.rotate = actionInfo.rotate;

            this.arrival = () => {
                actionInfo.InjectCondition(ActionCallBackConditionType.POSITION, true);
            };

            this.interrupt = () => {
                actionInfo.SetStateOver();
            };

            this.externalIsEnd = () => {
                return actionInfo.state == ActionState.OVER;
            };

            // Steering state is reset so a new walk does not inherit the previous walk's avoidance
            // push.
            this.velocity = this.currentSteer = this.toSteer = Vector3.zero;

            this.sbcount = PathWalk.SBTIME;

            info.walkState = MoveState.MOVING;
        }

        private const float SBTIME = .2f;
        public override void Update(int count, float deltaTime)
        {
            if(this.playing)
            {
                deltaTime = deltaTime * speed;

                // Stops when walking is disabled, when walkState was set back to STILL, or when
                // the action is over.
                if (!info.walkEnable || info.walkState == MoveState.STILL || this.externalIsEnd())
                {
                    this.Stop ();
                }
                else 
                {
                    // Arrival threshold is the larger of the stop distance and one step at last
                    // frame's velocity, so a fast walker stops instead of stepping past the
                    // target. Example: speed 6 and dt 0.1 give 0.6; with stopDistance 0.3 the
                    // member arrives within 0.6. On the first frame velocity is zero, so only
                    // stopDistance counts.
                    var dest = to();
                    //----到达   
                    if(DistHelper.Distance(info.position, dest) <= Mathf.Max(stopDistance(), deltaTime * this.velocity.magnitude))
                    {
                        HandleArrival();
                    }
                    else {
                        Move(count, deltaTime);
                        if(this.rotate)
                        {
                            Rotate(count, deltaTime);
                        }
                    }
                }
            }
        }

        public override void Stop()
        {
            // Guarded by stoping, so repeated Stop calls reset state and fire the interrupt
            // callback only once.
            if(!this.stoping)
            {
                base.Stop();
                this.velocity = this.currentSteer = this.toSteer = Vector3.zero;
                info.walkState = MoveState.STILL;
                if(this.interrupt != null)
                {
                    this.interrupt();
                    this.interrupt = null;
                }
            }
        }

        /// <summary>
        /// arrival is cleared before Stop so it cannot fire twice; Stop then fires interrupt,
        /// marking the action over.
        /// </summary>
        private void HandleArrival()
        {
            if(this.arrival != null)
            {
                this.arrival();
                this.arrival = null;
            }
            Stop ();
        }

        /// <summary>
        /// Without steering, velocity points straight at the target at walkSpeed.
        /// </summary>
        private void Move(int count, float deltaTime) {
            if(info.steeringEnabled) 
            {
                velocity = CaculateVelocity();
            }
            else {
                velocity = (to() - info.position).normalized * walkSpeed;
            }
            
            var realDT = velocity * deltaTime;
            // Downward motion is dropped, so walking never lowers the member; with steering, y is
            // already 0.
            realDT.y = realDT.y < 0 ? 0 : realDT.y;

            info.position += realDT;
        }

        /// <summary>
        /// A zero velocity has no facing, so the turn is skipped.
        /// </summary>
        private void Rotate(int count, float deltaTime)
        {
            if(velocity == Vector3.zero)
            {
                return ;
            }

            // Turns toward velocity by the fraction rotateSpeed * deltaTime, which Slerp clamps to
            // at most 1, then keeps only the yaw so the member stays upright.
            Quaternion rotation = info.rotation;
            rotation = Quaternion.LookRotation(velocity, info.rotation * Vector3.up);
            rotation = Quaternion.Slerp(info.rotation, rotation, info.rotateSpeed * deltaTime);

            Vector3 euler = rotation.eulerAngles;
            euler.z = 0f;
            euler.x = 0f;

            rotation = Quaternion.Euler(euler);
            info.rotation= rotation;
        }

        /// <summary>
        /// Before info.ready, MAX_AHEAD (8) is used as the speed.
        /// </summary>
        private float walkSpeed {
            get {
                return info.ready ? info.moveSpeed : MAX_AHEAD;
            }
        }

        //-------------------------------------------------Steering--------------------------------
        private Vector3 CaculateVelocity()
        {
            // Neighbors are members overlapping this one: centre distance at most the sum of
            // radii.
            List<MemberInfo> obstacles = this.listAliveProxy();

            obstacles.Remove(info);

            List<MemberInfo> neighbors = obstacles.FindAll((MemberInfo eachInfo) => {
                return DistHelper.Distance(info.position, eachInfo.position) <= info.radius + eachInfo.radius;
            });

            neighbors.Sort(MemberInfo.sort_by_stand(true));

            // With neighbors a fresh push is computed; without, the push halves each call, e.g.
            // (4,0,0), then (2,0,0), then (1,0,0).
            if(neighbors.Count > 0)
            {
                toSteer = this.CaculateSteering();
            }
            else {
                this.toSteer = Vector3.Lerp(toSteer, Vector3.zero, 0.5f);
            }
            // currentSteer moves halfway toward toSteer each call, smoothing sudden changes in the
            // push.
            this.currentSteer = Vector3.Lerp(currentSteer, toSteer, 0.5f);

            var v = (to() - info.position).normalized * walkSpeed;
            var actual = v + currentSteer;

            // For each overlapping neighbor, the part of the velocity pointing toward it (positive
            // dot with the direction to it) is removed and the rest rescaled to walkSpeed, so the
            // member slides along it instead of into it.
            if(neighbors.Count > 0)
            {
                for(int i = neighbors.Count - 1; i >= 0; i--)
                {            
                    //以正前方向为基准
                    Vector3 distance = neighbors[i].position - info.position;
                    Vector3 project = Vector3.Project(actual, distance);
                    var dot = Vector3.Dot(project, distance);
                    
                    if(dot > 0)
                    {
                        actual -= project;
                        actual =  actual.normalized * walkSpeed;
                    }
                }
            }

            // The result has length walkSpeed and no vertical part, unless the removals left it
            // zero.
            actual = actual.normalized * walkSpeed;
            actual.y = 0;

            return actual;
        }

        /// <summary>
        /// Picks the nearest merged obstacle and pushes straight away from its centre with strength
        /// walkSpeed * min((own radius + obstacle radius) / distance, 1). Example: radii 0.5 and
        /// 1.5 at distance 4 give 0.5, so walkSpeed 6 yields a push of 3; at distance 2 or closer
        /// the push is the full 6. With no obstacles the push is zero.
        /// </summary>
        private Vector3 CaculateSteering()
        {
            List<MemberInfo> obstacles = this.FindObstaclesInArea();
            List<ObstacleInfo> mergeObstacles = this.MergeObstacles(obstacles);

            Vector3 _v = Vector3.zero;

            if(mergeObstacles.Count > 0)
            {
                // Nearest obstacle first.
                mergeObstacles.Sort(new Comparison<ObstacleInfo>(delegate(ObstacleInfo ob1, ObstacleInfo ob2) {
                    if(ob1 == ob2)
                    {
                        return 0;
                    }
                    return DistHelper.Distance(info.position, ob1.position) - DistHelper.Distance(info.position, ob2.position) > 0 ? 1 : -1;
                }));

                var target = mergeObstacles[0];

                var dir = info.position - target.position;

                _v = dir.normalized * (walkSpeed * Mathf.Min(Mathf.Pow((info.radius + target.radius) / dir.magnitude, 1f), 1f));
            }
            
            return _v;
        }

        /// <summary>
        /// Returns an empty list when nothing lies in the corridor toward the target; otherwise it
        /// returns every other member within the look-ahead range and forward cone, so members
        /// beside the path count as well.
        /// </summary>
        private List<MemberInfo> FindObstaclesInArea() {
            var dirToTarget = to() - info.position;
            
            // Look-ahead is the distance left to the stopping point, capped at MAX_AHEAD plus the
            // own radius.
            var ahead = DistHelper.Distance(info.position, to()) - stopDistance();
            if(ahead > MAX_AHEAD + info.radius)
            {
                ahead = MAX_AHEAD + info.radius;
            }

            //----寻找障碍物
            List<MemberInfo> obstacles = this.listAliveProxy();

            obstacles.Remove(info);

            List<MemberInfo> targetObstacle = new List<MemberInfo>(obstacles.GetRange(0, obstacles.Count));

            // Members within their own radius of the target are skipped, since reaching the target
            // means reaching them.
            for(int i = targetObstacle.Count - 1; i >= 0; i--)
            {
                //----检测目标离障碍物不超过障碍物自身半径
                if(DistHelper.Distance(targetObstacle[i].position, to()) < targetObstacle[i].radius)
                {
                    targetObstacle.RemoveAt(i);
                    continue;
                }

                //----检测障碍物横向距离是否超过半径
                Vector3 project = Vector3.Project(targetObstacle[i].position - info.position, Vector3.Cross(Vector3.Cross(dirToTarget, targetObstacle[i].position - info.position), dirToTarget));

                //----精确检测相交
                var fix = Vector3.Project(targetObstacle[i].position - info.position, dirToTarget);
                // The double cross product gives the direction perpendicular to travel in the
                // plane of the obstacle offset, so project is the obstacle's sideways offset from
                // the line of travel. An obstacle is dropped if its sideways gap exceeds the own
                // radius, if its distance along the path minus its radius exceeds the look-ahead,
                // or if it lies behind.
                if(project.magnitude - targetObstacle[i].radius > info.radius
                    || fix.magnitude - targetObstacle[i].radius > ahead
                    || Vector3.Dot(fix, dirToTarget) < 0
                  )
                {
                    targetObstacle.RemoveAt(i);
                }
            }

            //----精确检测盲区障碍
            if(targetObstacle.Count > 0)
            {
                // Once anything is in the corridor, the full candidate list is rechecked with a
                // wider, cone-shaped test.
                targetObstacle = new List<MemberInfo>(obstacles.GetRange(0, obstacles.Count));

                // bin is a cone width in degrees: 180 plus twice the angle the own radius subtends
                // at MAX_AHEAD + radius. Example: radius 1 gives asin(1/9) ≈ 6.4°, so bin ≈ 192.8
                // and the half-angle ≈ 96.4°.
                var bin = (Mathf.Asin(info.radius / (MAX_AHEAD + info.radius)) * 2 + Mathf.PI) / Mathf.PI * 180f;

                for(int i = targetObstacle.Count - 1; i >= 0; i--)
                {
                    var distance = DistHelper.Distance(targetObstacle[i].position, info.position);
                    var dist = distance - targetObstacle[i].radius - info.radius;
                    //----过滤远距离障碍物
                    if(dist > MAX_AHEAD)
                    {
                        targetObstacle.RemoveAt(i);
                        continue;
                    }

                    // Widens the cone by the angle the obstacle subtends: radius 1 at distance 2
                    // adds 30°, so it is kept within 126.4° of the walk direction. If its radius
                    // exceeds its distance, Asin gives NaN, the test below is false and it is
                    // kept.
                    var dist2 = Mathf.Abs(Mathf.Asin(targetObstacle[i].radius / distance)/ Mathf.PI * 180f);

                    if(Mathf.Abs(Vector3.Angle(dirToTarget, targetObstacle[i].position - info.position)) > bin / 2f + dist2)
                    {
                        targetObstacle.RemoveAt(i);
                    }
                }
            }

            return targetObstacle;
        }

        /// <summary>
        /// Empties the passed list, turning each cluster into one circle. One member keeps its own
        /// circle; two sit at their midpoint with radius a quarter of their separation (4 apart
        /// gives radius 1); three or more use the centroid and the mean distance of members from
        /// it.
        /// </summary>
        private List<ObstacleInfo> MergeObstacles(List<MemberInfo> obstacles)
        {
            List<List<MemberInfo>> groups = new List<List<MemberInfo>>();

            while(obstacles.Count > 0)
            {
                List<MemberInfo> group = new List<MemberInfo>();
                group.Add(obstacles[0]);
                obstacles.RemoveAt(0);

                this.MergeObstacle(obstacles, group);

                groups.Add(group);
            }

            List<ObstacleInfo> _mergeObstacles = new List<ObstacleInfo>();

            foreach(var members in groups)
            {
                if(members.Count > 0)
                {
                    ObstacleInfo mergeObstacle = new ObstacleInfo();
                    if(members.Count == 1)
                    {
                        mergeObstacle.position = members[0].position;
                        mergeObstacle.radius = members[0].radius;
                    }
                    else if(members.Count == 2)
                    {
                        mergeObstacle.position = Vector3.Lerp(members[0].position, members[1].position, .5f);
                        mergeObstacle.radius = DistHelper.Distance(members[0].position, mergeObstacle.position) / 2f;
                    }
                    else {
                        Vector3 center = Vector3.zero;
                        var maxDist = 0f;
                        foreach(var member in members)
                        {
                            center += member.position;
                        }
                        center = center / members.Count;
                        foreach(var member in members)
                        {
                            maxDist += DistHelper.Distance(center, member.position);
                        }

                        mergeObstacle.position = center;
                        mergeObstacle.radius = maxDist / members.Count;
                    }

                    _mergeObstacles.Add(mergeObstacle);
                }
            }
            return _mergeObstacles;
        }

        /// <summary>
        /// Moves into changes each member of statics lying near any member already in changes,
        /// scanning statics once from the end. Near means the gap between their edges is smaller
        /// than this walker's diameter.
        /// </summary>
        private void MergeObstacle(List<MemberInfo> statics, List<MemberInfo> changes)
        {
            for(int i = statics.Count - 1; i >= 0; i--)
            {
                var flag = false;
                foreach(var c in changes)
                {
                    if(DistHelper.Distance(statics[i].position, c.position) < statics[i].radius + c.radius + info.radius * 2)
                    {
                        flag = true;
                        break;
                    }
                }
                if(flag)
                {
                    changes.Add(statics[i]);
                    statics.RemoveAt(i);
                }
            }
        }
    }
}
