/*
 * Keeps the battle roster as a map from each MemberInfo to its scene Member and answers roster
 * queries for the rest of the battle code. Add looks up a scene object by the member's id, wraps
 * it, and wires in the manager, a roster proxy and collision ignores before storing it; Add and
 * Del both raise a MemberManagerEvent. Every query starts from GetMemberInfoList, which filters
 * the stored keys by side (0 meaning every side) and life state, and the circle, sector and rect
 * selectors then prune that list geometrically. SelectTarget and FilterTarget build skill targets
 * from the circle selector, then narrow, order and cut the list by the skill's target settings.
 */
using Interface.Base;
namespace Battle
{
	using System;
	using System.Collections.Generic;

	public class MemberManager : RadioMap<MemberInfo, Member>
	{
		private Manager _manager;

		public void ConfigManager( Manager manager )
		{
			_manager = manager;
		}

		public override void Add( MemberInfo memberInfo )
		{
			// Duplicates are ignored: a second Add for a registered MemberInfo neither replaces
			// the Member nor raises an event.
			if ( Contains( memberInfo ) == false )
			{
				Member member = null;
				// When lifeCycle is false, or no scene object carries the id as its name, the info
				// is still registered but paired with a null Member; loops over Values skip such
				// nulls.
				if ( memberInfo.lifeCycle == true )
				{
					// The scene object is found by name, so it must be named exactly
					// memberInfo.id.ToString(); e.g. id 1005 needs an object called "1005".
					UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find( memberInfo.id.ToString() );
					if ( gameObject != null )
					{
						member = new Member( memberInfo, gameObject );
						// InitializeMember runs before the member is stored, so its loop over
						// Values covers only members added earlier; ConfigManager must have run by
						// now, since the stored manager is passed on.
						InitializeMember( member );
					}
				}

				Add( memberInfo, member );
				DispatchEvent( new MemberManagerEvent(
					"add_member",
					memberInfo ) );
			}
		}

		public override void Del( MemberInfo memberInfo )
		{
			if ( Contains( memberInfo ) == true )
			{
				base.Del( memberInfo );
				DispatchEvent( new MemberManagerEvent(
					"del_memeber",
					memberInfo ) );
			}
		}

		private void InitializeMember(Member member)
		{
			member.ConfigManager( _manager );
			// The proxy is a closure: each call rebuilds the list of LIVE and CORPSE members
			// across all sides, so the member sees the current roster rather than a snapshot.
			member.ConfigProxy(
			()=>
			{
				return GetMemberInfoList(
					0,
					new LifeState[] { LifeState.LIVE, LifeState.CORPSE } );
			} );

			// The member's view must carry a Collider; it is switched on here and then excluded
			// from physical contact with each earlier member's collider, so members overlap
			// instead of pushing each other.
			UnityEngine.Collider collider = member.view.GetComponent<UnityEngine.Collider>();
			collider.enabled = true;
			foreach( Member item in Values )
			{
				if ( item != null )
				{
					UnityEngine.Collider collider1 = item.view.GetComponent<UnityEngine.Collider>();

					if ( collider != collider1 )
					{
						// Any exception from IgnoreCollision is swallowed so one pair doesn't stop
						// the rest of the loop.
						try
						{
							UnityEngine.Physics.IgnoreCollision( collider, collider1 );
						}
						catch (System.Exception) { }
					}
				}
			}
		}


		#region CenterOfCrowd

		/// <summary>
		/// Returns a closure over alive, so callers can later ask for a side's crowd center with
		/// just the side number.
		/// </summary>
		public Func<int,UnityEngine.Vector3> GetCrowdCenterProxy(bool alive = true)
		{
			return (side)=>{ return GetCenterOfCrowd(side, alive); };
		}

		/// <summary>
		/// Averages the positions of LIVE members on side; e.g. members at (0,0,0) and (4,0,2) give
		/// (2,0,1). With no such member the result is Vector3.zero.
		/// </summary>
		public UnityEngine.Vector3 GetCenterOfCrowd(int side, bool alive)
		{
			List<MemberInfo> member_list = GetMemberInfoList( side, new LifeState[] { LifeState.LIVE } );

			UnityEngine.Vector3 vec = UnityEngine.Vector3.zero;
			if ( member_list.Count > 0 )
			{
				foreach( MemberInfo memberInfo in member_list )
				{
					vec += memberInfo.position;
				}
				vec /= member_list.Count;
			}

			return vec;
		}
		#endregion

		/// <summary>
		/// True when the side has any LIVE or CORPSE member that isn't of SUMMON type, so summons
		/// alone don't keep a team counted.
		/// </summary>
		public bool GetTeamAliveStatus(int side)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side, new LifeState[] { LifeState.LIVE, LifeState.CORPSE } );
			return memberInfo_list.Find(alive=> { return alive.typeInfo.type != BattleMemberType.SUMMON; }) != null;
		}

		/// <summary>
		/// Looks at every member of the side regardless of life state and returns true on the first
		/// with lifeCycle set.
		/// </summary>
		public bool GetTeamLifeCycleStatus(int side)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side );
			foreach( MemberInfo memberInfo in memberInfo_list )
			{
				if ( memberInfo.lifeCycle == true )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the first member on side with the given stand, or null when none matches.
		/// </summary>
		public MemberInfo GetMemberInfoByStand(int side, int stand)
		{
			return GetMemberInfoList( side ).Find( info =>
			{
				return info.stand == stand;
			} );
		}

		/// <summary>
		/// The leader is the member whose id equals its own leaderId; null if the side has none.
		/// </summary>
		public MemberInfo GetLeader(int side)
		{
			return GetMemberInfoList( side ).Find( info =>
			{
				return info.id == info.leaderId;
			} );
		}

		/// <summary>
		/// Side 0 matches every member; any other value keeps only members whose side equals it.
		/// </summary>
		public List<MemberInfo> GetMemberInfoList(int side)
		{
			List<MemberInfo> result = new List<MemberInfo>();
			foreach( MemberInfo memberInfo in Keys )
			{
				if ( side == 0 || memberInfo.side == side )
				{
					result.Add( memberInfo );
				}
			}
			return result;
		}

		/// <summary>
		/// A member is kept only when its lifeState appears in lifeStates, so an empty array
		/// returns nothing.
		/// </summary>
		public List<MemberInfo> GetMemberInfoList(int side, params LifeState[] lifeStates)
		{
			List<MemberInfo> result = new List<MemberInfo>();
			foreach( MemberInfo memberInfo in Keys )
			{
				if ( side == 0 || memberInfo.side == side )
				{
					if ( Array.IndexOf( lifeStates, memberInfo.lifeState ) != -1 )
					{
						result.Add( memberInfo );
					}
				}
			}
			return result;
		}

		#region select
		/// <summary>
		/// Walks backwards so RemoveAt doesn't shift unvisited entries. A member exactly at locate
		/// is always kept; others stay while distance minus their own radius is at most radius,
		/// e.g. radius 5 keeps a member of radius 1.5 at distance 6 (6 - 1.5 = 4.5).
		/// </summary>
		public List<MemberInfo> SelectMemberListInCircle(int side, LifeState[] lifeStates, UnityEngine.Vector3 locate, float radius)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side, lifeStates );
			for ( int i = memberInfo_list.Count - 1; i >= 0; i-- )
			{
				if ( memberInfo_list[i].position != locate && DistHelper.Distance( locate, memberInfo_list[i].position ) - memberInfo_list[i].radius > radius )
				{
					memberInfo_list.RemoveAt( i );
				}
			}
			return memberInfo_list;
		}

		/// <summary>
		/// Same test as the overload above, fixed to LIVE members.
		/// </summary>
		public List<MemberInfo> SelectMemberListInCircle(int side, UnityEngine.Vector3 locate, float radius)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side, new LifeState[] { LifeState.LIVE } );
			for ( int i = memberInfo_list.Count - 1; i >= 0; i-- )
			{
				if ( memberInfo_list[i].position != locate && DistHelper.Distance( locate, memberInfo_list[i].position ) - memberInfo_list[i].radius > radius )
				{
					memberInfo_list.RemoveAt( i );
				}
			}
			return memberInfo_list;
		}

		/// <summary>
		/// Keeps LIVE members that touch a sector of the given radius whose full opening angle is
		/// centered on forward.
		/// </summary>
		public List<MemberInfo> SelectMemberListInSector(int side, UnityEngine.Vector3 locate, UnityEngine.Vector3 forward, float radius, float angle)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side, new LifeState[] { LifeState.LIVE } );
			for ( int i = memberInfo_list.Count - 1; i >= 0; i-- )
			{
				if ( memberInfo_list[i].position != locate )
				{
					float distance = DistHelper.Distance( locate, memberInfo_list[i].position );

					if ( distance - memberInfo_list[i].radius > radius )
					{
						memberInfo_list.RemoveAt( i );
						continue;
					}

					// Widens the half-angle by the angle the member's body subtends, asin(radius /
					// distance) in degrees: a member of radius 1 at distance 2 adds 30°, so with
					// angle 60 it is kept up to 60° off forward.
					float deltaAngle = UnityEngine.Mathf.Abs( UnityEngine.Mathf.Asin( memberInfo_list[i].radius / distance ) / UnityEngine.Mathf.PI * 180.0f );
					if ( UnityEngine.Mathf.Abs( UnityEngine.Vector3.Angle( forward, memberInfo_list[i].position - locate ) ) > angle / 2.0f + deltaAngle )
					{
						memberInfo_list.RemoveAt( i );
						continue;
					}
				}
			}
			return memberInfo_list;
		}

		/// <summary>
		/// Keeps LIVE members overlapping a rectangle that starts at locate, runs height along
		/// forward and spans width centered on the forward line.
		/// </summary>
		public List<MemberInfo> SelectMemberListInRect(int side, UnityEngine.Vector3 locate, UnityEngine.Vector3 forward, float width, float height)
		{
			List<MemberInfo> memberInfo_list = GetMemberInfoList( side, new LifeState[] { LifeState.LIVE } );
			for ( int i = memberInfo_list.Count - 1; i >= 0; i-- )
			{
				// Three exclusions, each allowing for the member's radius: sideways offset (the
				// offset projected perpendicular to forward within the plane of forward and the
				// offset) beyond width / 2, distance along forward beyond height, or lying behind
				// locate by more than its radius.
				if (
					memberInfo_list[i].position != locate
					&& ( ( UnityEngine.Vector3.Project( memberInfo_list[i].position - locate, UnityEngine.Vector3.Cross( UnityEngine.Vector3.Cross( forward, ( memberInfo_list[i].position - locate ) ), forward ) ).magnitude - memberInfo_list[i].radius > width / 2 )
					|| ( UnityEngine.Vector3.Project( memberInfo_list[i].position - locate, forward ).magnitude - memberInfo_list[i].radius > height )
					|| ( UnityEngine.Vector3.Dot( UnityEngine.Vector3.Project( memberInfo_list[i].position - locate, forward ), forward ) < 0f && UnityEngine.Vector3.Project( memberInfo_list[i].position - locate, forward ).magnitude - memberInfo_list[i].radius > 0f ) )
					)
				{
					memberInfo_list.RemoveAt( i );
				}
			}
			return memberInfo_list;
		}
		#endregion

		#region skill
		/// <summary>
		/// Type 1 returns just the caster and skips FilterTarget; the listed types gather LIVE
		/// members within castArea of center on the side the caster resolves from skillTarget.side;
		/// any other type yields an empty list.
		/// </summary>
		public List<MemberInfo> SelectTarget(
			MemberInfo caster,
			UnityEngine.Vector3 center,
			float castArea,
			SkillTargetInfo skillTarget,
			int skillHitType,
			List<MemberInfo> targetFilter = null )
		{
			List<MemberInfo> targets = new List<MemberInfo>();

			switch ( skillTarget.type )
			{
				// self
				case 1:
					targets.Add( caster );
					break;
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 11:
				case 12:
				case 13:
					int side = caster.GetRelativeSide( skillTarget.side, true );
					targets = SelectMemberListInCircle( side, center, castArea );
					break;
			}

			if ( skillTarget.type != 1 )
			{
				targets = FilterTarget( caster, targets, skillTarget, skillHitType, targetFilter );
			}

			return targets;
		}

		/// <summary>
		/// Steps run in this order: drop excluded members, apply the type's narrowing, order by
		/// sortType, cut to nums, then optionally pick one by fetchIndex. An empty input is
		/// returned as is.
		/// </summary>
		public List<MemberInfo> FilterTarget(
			MemberInfo caster,
			List<MemberInfo> targets,
			SkillTargetInfo skillTarget,
			int skillHitType,
			List<MemberInfo> targetFilter = null )
		{
			if ( targets.Count > 0 )
			{
				for ( int i = targets.Count - 1; i >= 0; i-- )
				{
					// Removes the caster unless containsSelf is set, members not open to physical
					// (skillHitType 1) or magic (2) hits, and anyone listed in targetFilter.
					if (
						( skillTarget.containsSelf == false && targets[i] == caster )
						|| ( skillHitType == 1 && targets[i].inflictPhysical == false )
						|| ( skillHitType == 2 && targets[i].inflictMagic == false )
						|| ( targetFilter != null && targetFilter.IndexOf( targets[i] ) != -1 )
						)
					{
						targets.RemoveAt( i );
						continue;
					}
				}

				switch ( skillTarget.type )
				{
					case 9:
						// Type 9 drops members whose attribute category is 3.
						targets = targets.FindAll( target => { return target.attribute.category != 3; } );
						break;
					case 11:
						// Types 11 and 12 prefer members passing their test but keep the whole
						// list when none pass; 11 prefers members whose fury is below maxFury.
						List<MemberInfo> temp1 = targets.FindAll( target => { return target.fury < target.attribute.maxFury; } );
						if ( temp1.Count > 0 )
						{
							targets = temp1;
						}
						break;
					case 12:
						// Type 12 prefers members in BurstState.CASTING; otherwise the whole list
						// is sorted by distance from the caster with ascending set to false.
						List<MemberInfo> temp2 = targets.FindAll( target => { return target.burstState == BurstState.CASTING; } );
						if ( temp2.Count > 0 )
						{
							targets = temp2;
						}
						else
						{
							targets.Sort( MemberInfo.sort_by_distance( caster.position, false ) );
						}
						break;
					case 13:
						// Type 13 keeps only the one member with side relation 1 to the caster and
						// under half health that sorts first by sort_by_hp(true); e.g. hp 40 of
						// maxHp 100 gives 0.4 and qualifies. If none qualify the list is left
						// unchanged.
						List<MemberInfo> temp3 = targets.FindAll( target => { return caster.GetSideRelation( target.side, true ) == 1 && (float)target.hp / (float)target.attribute.maxHp < 0.5f; } );
						if ( temp3.Count > 0 )
						{
							temp3.Sort( MemberInfo.sort_by_hp( true ) );
							targets = temp3.GetRange( 0, 1 );
						}
						break;
				}

				//寻找目标逻辑
				if ( skillTarget.sortType == 1 || skillTarget.sortType == 2 )
				{
					// sortType 1 sorts ascending and 2 descending; only types 2 to 8 have a sort
					// key, other types keep their order.
					bool asc = skillTarget.sortType == 1;
					switch ( skillTarget.type )
					{
						case 2:
							targets.Sort( MemberInfo.sort_by_distance( caster.position, asc ) );
							break;
						case 3:
							targets.Sort( MemberInfo.sort_by_hp( asc ) );
							break;
						case 4:
							targets.Sort( MemberInfo.sort_by_fury( asc ) );
							break;
						case 5:
							targets.Sort( MemberInfo.sort_by_hp_percent( asc ) );
							break;
						case 6:
							targets.Sort( MemberInfo.sort_by_strength( asc ) );
							break;
						case 7:
							targets.Sort( MemberInfo.sort_by_agility( asc ) );
							break;
						case 8:
							targets.Sort( MemberInfo.sort_by_inteligence( asc ) );
							break;
					}
				}
				else if ( skillTarget.sortType == 3 )
				{
					List<MemberInfo> retval = new List<MemberInfo>();
					while ( targets.Count > 0 )
					{
						// Shuffles by drawing a random index each round; the upper bound just
						// under Count makes the cast give 0 to Count-1, e.g. Count 3 gives 0, 1 or
						// 2.
						int rand = (int)UnityEngine.Random.Range( 0f, targets.Count - 0.00001f );
						retval.Add( targets[rand] );
						targets.RemoveAt( rand );
					}
					targets = retval;
				}

				// Keeps the first nums members, or all of them if fewer exist.
				int nums = skillTarget.nums > targets.Count ? targets.Count : skillTarget.nums;
				targets = targets.GetRange( 0, nums );

				if ( nums > 1 && skillTarget.isFetch )
				{
					// fetchIndex is 1-based and clamped into the kept range: with nums 3,
					// fetchIndex 5 becomes 4 and then 2, picking the third member; 0 or below
					// picks the first.
					int fetchIndex = skillTarget.fetchIndex - 1;
					fetchIndex = fetchIndex < 0 ? 0 : fetchIndex;
					fetchIndex = fetchIndex >= nums ? nums - 1 : fetchIndex;

					List<MemberInfo> retval = new List<MemberInfo>();
					retval.Add( targets[fetchIndex] );
					targets = retval;
				}
			}

			return targets;
		}
		#endregion

		#region attack

		/// <summary>
		/// True when any LIVE member on relative side 2 lies within the member's attackDistance, by
		/// the circle test.
		/// </summary>
		public bool HasEnemyInAttackArea(MemberInfo memberInfo)
		{
			return SelectMemberListInCircle( memberInfo.GetRelativeSide( 2, true ), memberInfo.position, memberInfo.attackDistance ).Count > 0;
		}
		#endregion
	}
}
