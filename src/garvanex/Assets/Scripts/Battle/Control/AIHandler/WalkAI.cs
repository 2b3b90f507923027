/*
 * Moves a member by queuing a WalkActionPackage on the ActionController, either toward a fixed
 * point or after another member; SetWalkForward or SetFollowTarget must be called before Play.
 * Play and Merge call Walk, which queues a new package, retargets the live one, or stops the AI
 * once the member is within the stop distance. Each Update stops the AI once the package is gone
 * or has state 3, and Stop marks any package over and drops it.
 */
using System;
using UnityEngine;

namespace Battle
{
	public class WalkAI : MemberAI
	{
		private ActionController _actionController;
		private WalkActionPackage _walkPackage;

		private WalkAIHandlerType _walkAIHandlerType;

		private MemberInfo _target;
		private Vector3 _dest;
		private float _stopDistance;

		private Vector3 _lookAt;

		public WalkAI ( MemberInfo memberInfo , ActionController actionController ) : base ( memberInfo )
		{
			_actionController = actionController;
		}

		public void SetFollowTarget( MemberInfo target , float stopDistance = 0.2f )
		{
			_target = target;
			_stopDistance = stopDistance;
			_walkAIHandlerType = WalkAIHandlerType.FOLLOW_TARGET;
		}

		public void SetWalkForward( Vector3 dest , float stopDistance = 0.2f )
		{
			_dest = dest;
			_stopDistance = stopDistance;
			_walkAIHandlerType = WalkAIHandlerType.WALK_FORWARD;
		}

		/// <summary>
		/// AIController calls this with a fresh AI of the same type, so the cast holds; settings
		/// are copied and walking restarts only when they differ, which keeps an unchanged walk
		/// running on its current package.
		/// </summary>
		public override void Merge ( MemberAI ai )
		{
			WalkAI walkAI = ai as WalkAI;

			if( !EqualWith( walkAI ) )
			{
				_walkAIHandlerType = walkAI.walkAIHandlerType;
				_target = walkAI.target;
				_dest = walkAI.dest;
				_stopDistance = walkAI.stopDistance;
				_lookAt = walkAI.lookAt;

				Walk();
			}
		}

		public override void Play ()
		{
			base.Play ();

			if( playing )
			{
				Walk();
			}
		}

		private void Walk()
		{
			switch( _walkAIHandlerType )
			{
			case WalkAIHandlerType.WALK_FORWARD:
				if( !DistHelper.ReachTarget( _memberInfo.position , _dest , _stopDistance ) ) 
				{
					// A new package is queued when there is none or when it or its action info has
					// state 3; otherwise the live action is retargeted in place, so a second walk
					// is not queued.
					if( _walkPackage == null || _walkPackage.state == 3 || _walkPackage.walkActionInfo == null || _walkPackage.walkActionInfo.state == 3 )
					{
						_walkPackage = new WalkActionPackage( _memberInfo , _dest , _stopDistance );
						_actionController.AddAction( _walkPackage );
					}
					else
					{
						WalkActionInfo walkActionInfo = _walkPackage.walkActionInfo;
						walkActionInfo.walkType = WalkActionType.POINT;
						walkActionInfo.dest = _dest;
						walkActionInfo.stopDistance = _stopDistance;
					}
				}
				else
				{
					// The member is already within stopDistance, so the AI stops itself and
					// AIController removes it on its next pass.
					Stop();
				}
				break;
			case WalkAIHandlerType.FOLLOW_TARGET:
				if( !DistHelper.ReachTarget( _memberInfo.position , _target.position , _stopDistance ) ) 
				{
					if( _walkPackage == null || _walkPackage.state == 3 || _walkPackage.walkActionInfo == null || _walkPackage.walkActionInfo.state == 3 )
					{
						_walkPackage = new WalkActionPackage( _memberInfo , _target , _stopDistance );
						_actionController.AddAction( _walkPackage );
					}
					else
					{
						WalkActionInfo walkActionInfo = _walkPackage.walkActionInfo;
						walkActionInfo.walkType = WalkActionType.CHARACTER;
						walkActionInfo.target = _target;
						walkActionInfo.stopDistance = _stopDistance;
					}
				}
				else
				{
					Stop();
				}
				break;
			}
		}

		public override void Update (int count, float deltaTime)
		{
			if( playing )
			{
				if( _walkPackage == null || _walkPackage.state == 3 )
				{
					Stop();
				}
			}
		}

		public override void Stop ()
		{
			base.Stop ();

			if( _walkPackage != null )
			{
				_walkPackage.SetStateOver();
				_walkPackage = null;
			}
		}

		public WalkAIHandlerType walkAIHandlerType {
			get {
				return _walkAIHandlerType;
			}
		}

		public MemberInfo target {
			get {
				return _target;
			}
		}

		public Vector3 dest {
			get {
				return _dest;
			}
		}

		public float stopDistance {
			get {
				return _stopDistance;
			}
		}

		public Vector3 lookAt {
			get {
				return _lookAt;
			}
		}

		/// <summary>
		/// Requires the same mode, plus the same target instance or an exactly equal destination,
		/// and the same stop distance; different modes never match.
		/// </summary>
		public bool EqualWith( WalkAI ai )
		{
			if( _walkAIHandlerType == ai.walkAIHandlerType )
			{
				switch( _walkAIHandlerType )
				{
				case WalkAIHandlerType.FOLLOW_TARGET:
					return _target == ai.target && _stopDistance == ai.stopDistance;
				case WalkAIHandlerType.WALK_FORWARD:
					return _dest.Equals( ai.dest ) && _stopDistance == ai.stopDistance;
				}
			}

			return false;
		}

		public override AIHandlerType type {
			get {
				return AIHandlerType.WALK;
			}
		}
	}
}
