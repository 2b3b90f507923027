/*
 * Drives one battle member's AI: on a timer it checks the condition-to-handler maps of the
 * member's currentAIInfo, turns each matching handler into a MemberAI, and keeps these running AIs
 * in the inherited _list. Update sets the pace: after a per-member start delay, each sensitivity
 * interval it updates and prunes the running AIs, and on the next tick SelectAI merges fresh
 * results into running AIs of the same type or starts them. Event-driven AIs are attached as
 * be_hit listeners while playing and detached on Pause, Stop or an AI info change. Config must
 * supply the MemberManager before any area or readiness query runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Battle
{
	public class AIController : RadioList<MemberAI>
	{
		/// <summary>
		/// Start delay before the first AI pass; it is set to 0 once it has elapsed, so the gate in
		/// Update stays open from then on.
		/// </summary>
		private float _delayTime;

		private MemberInfo _memberInfo;
		private MemberManager _memberManager;
		private ActionController _actionController;
		/// <summary>
		/// Ticks and time accumulated since the last UpdateAI; they are passed to AIs whose
		/// frameUpdate is false.
		/// </summary>
		private int _count;
		private float _deltaTime;
		/// <summary>
		/// Set after UpdateAI so that SelectAI runs at the start of the next Update, one tick after
		/// pruning.
		/// </summary>
		private bool _canSelect;

		public AIController( MemberInfo memberInfo , ActionController actionController )
		{
			_memberInfo = memberInfo;
			_actionController = actionController;

			_count = 0;
			// Starting at the full sensitivity makes the sensitivity check pass as soon as the
			// start delay is over, so the first AI pass needs no extra wait.
			_deltaTime = _memberInfo.currentAIInfo.sensitivity;
			_canSelect = false;

			if( memberInfo.typeInfo.type == BattleMemberType.SUMMON )
			{// 召唤物延时为0
				_delayTime = 0;
			}
			else
			{
				// Each non-summon controller gets 0.02 more delay than the one built before it,
				// which staggers members' first passes; the third one built after a reset waits
				// 0.06.
				_delayTime = _delayConst += 0.02f;
			}

			AddMemberInfoEvent();
		}

		/// <summary>
		/// Shared by all controllers; Stop resets it to 0, so delays start again from 0.02 for
		/// members built afterwards.
		/// </summary>
		static float _delayConst = 0;

		public void Config( MemberManager memberManager )
		{
			_memberManager = memberManager;
		}

		private void AddMemberInfoEvent()
		{
			_memberInfo.AddEventListener( "ai_info_change" , AIInfoChangeHandler );
		}

		private void DelMemberInfoEvent()
		{
			_memberInfo.RemoveEventListener( "ai_info_change" , AIInfoChangeHandler );
		}

		/// <summary>
		/// While playing, detaches and then attaches against currentAIInfo so the be_hit listeners
		/// follow its event maps; when not playing nothing changes, and Play attaches later.
		/// </summary>
		private void AIInfoChangeHandler( Interface.Base.IEvent e )
		{
			if( playing )
			{
				RemoveEventAI();
				AttachEventAI();
			}
		}

		/// <summary>
		/// Listeners are attached only if the base transition left the controller playing.
		/// </summary>
		public override void Play ()
		{
			base.Play ();

			if( playing )
			{
				AttachEventAI();
			}
		}

		public override void Pause ()
		{
			base.Pause ();
			
			if( pausing )
			{
				RemoveEventAI();
			}
		}

		public override void Stop ()
		{
			base.Stop ();

			// Detaches listeners, empties the running AI list and resets the shared start-delay
			// counter.
			RemoveEventAI();
			_list.Clear();

			_delayConst = 0;
		}

		/// <summary>
		/// Each tick, any selection pending from the previous pass runs first and then time
		/// accumulates; once the start delay is over, every sensitivity interval runs UpdateAI and
		/// schedules a selection, while AIs with frameUpdate true get this tick's values on every
		/// tick. With sensitivity 0.5 and ticks of 0.25, a pass runs, _deltaTime resets, and two
		/// ticks later the next pass runs.
		/// </summary>
		public override void Update (int count, float deltaTime)
		{
			if( playing )
			{
				if( _canSelect )
				{
					SelectAI();
					_canSelect = false;
				}
				
				_count += count;
				_deltaTime += deltaTime;

				if( _deltaTime >= _delayTime )	// 延时后第一次更新
				{
					// Zeroed so the delay check holds on every later tick.
					_delayTime = 0;

					if( _deltaTime >= _memberInfo.currentAIInfo.sensitivity )
					{	
						UpdateAI();

						_canSelect = true;
						// Resets both accumulators; the frameUpdate loop below still receives the
						// per-tick values.
						_deltaTime = _count = 0;
					}

					foreach( MemberAI info in _list )
					{
						if( info.frameUpdate )
						{
							info.Update( count , deltaTime );
						}
					}
				}
			}
		}

		/// <summary>
		/// Gives each AI whose frameUpdate is false the time and tick count accumulated since the
		/// last pass, then removes every AI that is stopping, including frameUpdate AIs that
		/// stopped during their own ticks; walking backwards keeps RemoveAt from skipping entries.
		/// </summary>
		private void UpdateAI()
		{
			for( int i = _list.Count - 1 ; i >= 0 ; i-- )
			{
				if( !_list[i].frameUpdate )
				{
					_list[i].Update( _count  , _deltaTime );
				}

				if( _list[i].stoping )
				{
					_list.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Builds fresh AIs from the condition maps; for each running AI that is not stopping it
		/// finds one fresh AI of the same type, merges it in and drops it, so the running AI
		/// continues with updated settings. Unmatched fresh AIs are started and appended, and
		/// running AIs with no match are left as they are. With running [WALK] and fresh [WALK,
		/// SUMMON_TICK], the walk merges and only the tick AI is added.
		/// </summary>
		private void SelectAI()
		{
			List<MemberAI> selectList = FilterAI();
			
			for (int i = _list.Count - 1 ; i >= 0 ; i-- ) 
			{
				if( !_list[i].stoping )
				{
					for (int j = selectList.Count - 1 ; j >= 0 ; j-- ) {
						if( _list[i].type == selectList[j].type )
						{
							_list[i].Merge( selectList[j] );
							
							selectList.RemoveAt(j);
							break;
						}
					}
				}
			}

			// 被过滤剩下的
			for (int i = selectList.Count - 1  ; i > -1 ; i-- ) 
			{
				// A WalkAI that is already at its destination stops during Play and is removed on
				// the next UpdateAI.
				selectList[i].Play();
			}

			_list.AddRange( selectList );
		}

		/// <summary>
		/// Checks the common entries and then the common_solid entries, in that order; a null from
		/// TriggerAI (nothing to follow, or a delay already applied) adds nothing. Both maps can
		/// yield AIs of the same type.
		/// </summary>
		private List<MemberAI> FilterAI()
		{
			List<MemberAI> filterList = new List<MemberAI>();

			Dictionary<AICondition , AIHandler> commnonMap = _memberInfo.currentAIInfo.common;
			foreach( KeyValuePair<AICondition , AIHandler> kv in commnonMap )
			{
				if( ConditionRetrive( kv.Key ) )
				{
					MemberAI ai = TriggerAI( kv.Value );
					if( ai != null )
					{
						filterList.Add( ai );
					}
				}
			}

			Dictionary<AICondition , AIHandler> commnonSolidMap = _memberInfo.currentAIInfo.common_solid;
			foreach( KeyValuePair<AICondition , AIHandler> kv in commnonSolidMap )
			{
				if( ConditionRetrive( kv.Key ) )
				{
					MemberAI ai = TriggerAI( kv.Value );
					if( ai != null )
					{
						filterList.Add( ai );
					}
				}
			}

			return filterList;
		}

		/// <summary>
		/// Dispatches on the exact runtime type, so a null condition, a plain AICondition or any
		/// further subclass evaluates to false; And and Or recurse back here.
		/// </summary>
		private bool ConditionRetrive( AICondition aiCondition )
		{
			if( aiCondition != null )
			{
				Type type = aiCondition.GetType();
				if( type == typeof( BoolAICondition ) )
				{
					return BoolConditionRetrive( aiCondition as BoolAICondition );
				}
				else if( type == typeof( IntAICondition ) )
				{
					return IntConditionRetrive( aiCondition as IntAICondition );
				}
				else if( type == typeof( LongAICondition ) )
				{
					return LongConditionRetrive( aiCondition as LongAICondition );
				}
				else if( type == typeof( FloatAICondition ) )
				{
					return FloatConditionRetrive( aiCondition as FloatAICondition );
				}
				else if( type == typeof( AndCondition ) )
				{
					return AndConditionRetrive( aiCondition as AndCondition );
				}
				else if( type == typeof( OrCondition ) )
				{
					return OrConditionRetrive( aiCondition as OrCondition );
				}
			}

			return false;
		}

		/// <summary>
		/// Reads the member's current state for the condition type and compares it with the
		/// configured value under the condition's mode; an unknown type is logged and compared as
		/// false.
		/// </summary>
		private bool BoolConditionRetrive( BoolAICondition aiCondition )
		{
			bool value = false;
			switch( aiCondition.type )
			{
			case AIConditionType.READY:
				value = _memberInfo.ready;
				break;
			case AIConditionType.ALL_RAEDY:
				// The shared cached flag is used first; only while it is false are the members of
				// list 0 scanned. Every LIVE member must be ready and dead or corpse members are
				// ignored, so an empty list gives true. The result is written back, so once it is
				// true no member sharing that info scans again.
				value = _memberInfo.sharedBattleInfo.allReady;
				
				if( !value )
				{
					value = true;
	
					List<MemberInfo> list = _memberManager.GetMemberInfoList( 0 );
					foreach( MemberInfo info in list )
					{
						if( info.lifeState == LifeState.LIVE && info.ready == false )
						{
							value = false;
							break;
						}
					}
					_memberInfo.sharedBattleInfo.allReady = value;
				}
				break;
			case AIConditionType.ALL_READY_DELAY:
				value = _memberInfo.allReadyDelay;
				break;
			case AIConditionType.ALIVE:
				value = _memberInfo.lifeState != LifeState.DEAD;
				break;
			case AIConditionType.ATTACK:
				value = _memberInfo.attackState == AttackState.ATTACKING;
				break;
			case AIConditionType.SKILL:
				value = _memberInfo.skillState == SkillState.CASTING;
				break;
			case AIConditionType.BURST:
				value = _memberInfo.burstState == BurstState.CASTING;
				break;
			case AIConditionType.TARGET_IN_CAUSION_AREA:
				// Looks for LIVE or CORPSE members on the side from GetRelativeSide(2, true)
				// within caution area plus own radius of the member's position; the member itself
				// is removed so it never counts.
				List<MemberInfo> memberList = _memberManager.SelectMemberListInCircle( _memberInfo.GetRelativeSide( 2 , true ) , new LifeState[]{ LifeState.LIVE , LifeState.CORPSE } , _memberInfo.position , _memberInfo.cautionArea + _memberInfo.radius );
				memberList.Remove( _memberInfo );
				value = memberList.Count > 0;
				break;
			case AIConditionType.BETRAY:
				value = _memberInfo.betray;
				break;
			case AIConditionType.SUMMON_TYPE:
				value = _memberInfo.typeInfo.type == BattleMemberType.SUMMON;
				break;
			case AIConditionType.SHAPE_SHIFT:
				value = _memberInfo.shapeShifting;
				break;
			case AIConditionType.WALK_ENABLE:
				value = _memberInfo.walkEnable;
				break;
			default:
				DebugUtil.LogError( "There is no AI condition type: " + aiCondition.type );
				break;
			}

			return ModeRetrive( aiCondition.mode , aiCondition.value , value );
		}

		/// <summary>
		/// ENV compares the environment type and SIDE compares the member's side, both as ints;
		/// other types are logged and compare 0.
		/// </summary>
		private bool IntConditionRetrive( IntAICondition aiCondition )
		{
			int value = 0;
			switch( aiCondition.type )
			{
			case AIConditionType.ENV:
				value = (int)Env.type;
				break;
			case AIConditionType.SIDE:
				value = (int)_memberInfo.side;
				break;
			default:
				DebugUtil.LogError( "There is no AI condition type: " + aiCondition.type );
				break;
			}
			
			return ModeRetrive( aiCondition.mode , aiCondition.value , value );

		}
		
		/// <summary>
		/// Only HP is read; other types are logged and compare 0.
		/// </summary>
		private bool LongConditionRetrive( LongAICondition aiCondition )
		{
			long value = 0;
			switch( aiCondition.type )
			{
			case AIConditionType.HP:
				value = _memberInfo.hp;
				break;
			default:
				DebugUtil.LogError( "There is no AI condition type: " + aiCondition.type );
				break;
			}
			
			return ModeRetrive( aiCondition.mode , aiCondition.value , value );
		}
		
		/// <summary>
		/// Only FURY is read; other types are logged and compare 0.
		/// </summary>
		private bool FloatConditionRetrive( FloatAICondition aiCondition )
		{
			float value = 0;
			switch( aiCondition.type )
			{
			case AIConditionType.FURY:
				value = _memberInfo.fury;
				break;
			default:
				DebugUtil.LogError( "There is no AI condition type: " + aiCondition.type );
				break;
			}
			
			return ModeRetrive( aiCondition.mode , aiCondition.value , value );
		}

		/// <summary>
		/// Returns false at the first false child; an empty array gives true.
		/// </summary>
		private bool AndConditionRetrive( AndCondition aiCondition )
		{
			AICondition[] aiList = aiCondition.conditions;

			foreach( AICondition ai in aiList )
			{
				if( !ConditionRetrive( ai ) )
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true at the first true child; an empty array gives false.
		/// </summary>
		private bool OrConditionRetrive( OrCondition aiCondition )
		{
			AICondition[] aiList = aiCondition.conditions;
			
			foreach( AICondition ai in aiList )
			{
				if( ConditionRetrive( ai ) )
				{
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// The configured value is the left operand: mode 1 holds when it is larger than the live
		/// value and mode 2 when it is smaller, so an HP condition with value 100 and mode 1 holds
		/// while hp is 50. Each caller boxes the same type on both sides; any other mode gives
		/// false.
		/// </summary>
		private bool ModeRetrive( int mode , object conditionValue , object trueValue )
		{
			switch( mode )
			{
			case 3:	// equal
				return conditionValue.Equals( trueValue );
			case 4:	// not equal
				return !conditionValue.Equals( trueValue );
			case 1:	// larger than
				IComparable cv1 = conditionValue as IComparable;
				IComparable tv1 = trueValue as IComparable;
				return cv1.CompareTo( tv1 ) > 0;
			case 2:	// smaller than
				IComparable cv2 = conditionValue as IComparable;
				IComparable tv2 = trueValue as IComparable;
				return cv2.CompareTo( tv2 ) < 0;
			}
			
			return false;
		}

		/// <summary>
		/// Attaches events first and then events_solid. It must follow RemoveEventAI when listeners
		/// are already attached, because each attach stores a new delegate in the handler and the
		/// older delegate could then no longer be removed.
		/// </summary>
		private void AttachEventAI()
		{
			foreach( KeyValuePair<EventCondition , EventAIHandler> kv in _memberInfo.currentAIInfo.events )
			{
				AddAIEvent( kv.Key , kv.Value );
			}
			
			foreach( KeyValuePair<EventCondition , EventAIHandler> kv in _memberInfo.currentAIInfo.events_solid )
			{
				AddAIEvent( kv.Key , kv.Value );
			}
		}

		/// <summary>
		/// Only EVENT_BE_HIT registers anything; the closure is stored in handler.eventHandler so
		/// that DelAIEvent can remove the same delegate instance.
		/// </summary>
		private void AddAIEvent( EventCondition condition , EventAIHandler handler )
		{
			switch( condition.type )
			{
			case AIConditionType.EVENT_BE_HIT:
				handler.eventHandler = ( e )=>{
					SkillHitInfo info = e.eventData as SkillHitInfo;
					// Reacts only to hits with skillEffectType 1 whose extra condition holds; a
					// null extra makes ConditionRetrive return false, so such an entry never
					// fires.
					if( info != null && info.skillEffectType == 1 && ConditionRetrive( condition.extra ) )
					{
						MemberAI ai = TriggerAI( handler , info.caster );
						if( ai != null )
						{
							// Started and added at once, bypassing the merge in SelectAI, so it
							// can run beside a running AI of the same type.
							ai.Play();
							_list.Add( ai );
						}
					}
				};

				_memberInfo.AddEventListener( "be_hit" , handler.eventHandler );
				break;
			}
		}
		
		private void RemoveEventAI()
		{
			foreach( KeyValuePair<EventCondition , EventAIHandler> kv in _memberInfo.currentAIInfo.events )
			{
				DelAIEvent( kv.Key , kv.Value );
			}
			
			foreach( KeyValuePair<EventCondition , EventAIHandler> kv in _memberInfo.currentAIInfo.events_solid )
			{
				DelAIEvent( kv.Key , kv.Value );
			}
		}

		private void DelAIEvent( EventCondition condition , EventAIHandler handler )
		{
			switch( condition.type )
			{
			case AIConditionType.EVENT_BE_HIT:
				_memberInfo.RemoveEventListener( "be_hit" , handler.eventHandler );
				break;
			}
		}

		/// <summary>
		/// Builds the running AI for a handler, or returns null when there is nothing to do;
		/// ALL_READY_DELAY with stand 0 sets the flag directly instead. Unknown handler types are
		/// logged.
		/// </summary>
		private MemberAI TriggerAI( AIHandler handler , object param = null )
		{
			switch( handler.type )
			{
			case AIHandlerType.WALK:
				WalkAIHandler walkHandler = handler as WalkAIHandler;
				switch( walkHandler.walkType )
				{
				case WalkAIHandlerType.WALK_FORWARD:
					WalkAI walkAI = new WalkAI( _memberInfo , _actionController );
					// The destination is 100 units along the facing direction from the stand
					// location.
					walkAI.SetWalkForward( _memberInfo.standLoc + _memberInfo.dir * 100 );
					return walkAI;
				case WalkAIHandlerType.FOLLOW_TARGET:
					List<MemberInfo> memberList = _memberManager.SelectMemberListInCircle( _memberInfo.GetRelativeSide( 2 , true ) , new LifeState[]{ LifeState.LIVE , LifeState.CORPSE } , _memberInfo.position , _memberInfo.cautionArea + _memberInfo.radius );
					memberList.Remove( _memberInfo );

					// Living members are preferred; corpses are followed only when no living
					// member is in range.
					List<MemberInfo> liveMemberList = memberList.FindAll( info=>{ return info.lifeState == LifeState.LIVE; } );

					MemberInfo followMember = null;
					if( liveMemberList.Count > 0 )
					{
						liveMemberList.Sort( MemberInfo.sort_by_distance( _memberInfo.position , true ) );
						followMember = liveMemberList[0];
					}
					else if( memberList.Count > 0 )
					{
						memberList.Sort( MemberInfo.sort_by_distance( _memberInfo.position , true ) );
						followMember = memberList[0];
					}

					if( followMember != null )
					{
						WalkAI followAI = new WalkAI( _memberInfo , _actionController );
						// Stops at attack distance plus the target's radius less 0.2;
						// attackDistance 2 and radius 0.5 give 2.3.
						followAI.SetFollowTarget( followMember , _memberInfo.attackDistance + followMember.radius-0.2f );
						return followAI;
					}
					// With no candidate in range this falls through to null.
					break;
				}

				return null;
			case AIHandlerType.FOLLOW_MASTER:
				FollowMasterAI followMasterAI = new FollowMasterAI( _memberInfo );
				return followMasterAI;
			case AIHandlerType.ALL_READY_DELAY:
				if( _memberInfo.stand == 0 )
				{
					_memberInfo.allReadyDelay = true;
					return null;
				}
				else
				{
					AllReadyDelayAI readyDelayAI = new AllReadyDelayAI( _memberInfo );
					// The delay is 0.2 per stand step, clamped at 0; stand 3 gives 0.6.
					readyDelayAI.Config( Math.Max( 0 , _memberInfo.stand * 0.2f ) );
					return readyDelayAI;
				}
			case AIHandlerType.SUMMON_TICK:
				SummonTickAI tickAI = new SummonTickAI(_memberInfo);
				return tickAI;
			case AIHandlerType.SHAPE_SHIFT:
				ShapeShiftTickAI shapeShiftTickAI = new ShapeShiftTickAI(_memberInfo);
				return shapeShiftTickAI;
			default:
				DebugUtil.LogError( "AI Error: There is no AI type " + handler.type );
				return null;
			}
		}
	}
}
