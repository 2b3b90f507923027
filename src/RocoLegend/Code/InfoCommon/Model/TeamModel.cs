/*
 * Models one shared route that several followers walk at their own pace, along with the team data
 * classes. FollowRoute is a list of WayPoints, and each observer id has its own index into it.
 * AddWayPoint appends a point and re-aims the previous point's speed at the new one. Every 101
 * additions, SlimRounte drops the points the slowest observer has passed and shifts every index
 * down. TeamInfo keeps a member list whose leader is always also a member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class FollowRoute : BetterList<WayPoint>
{
	WayPoint wayPoint;
	Dictionary<long, RouteObserverInfo> observerDic;
	long slowestObserver;
	int slimCounter;

	public FollowRoute() : base()
	{
		observerDic = new Dictionary<long, RouteObserverInfo>();

		slimCounter = 0;
	}

	public void AddWayPoint(WayPoint wp)
	{
		if (size > 0)
		{
			wayPoint = this[size - 1];

			// Keeps the previous point's speed magnitude but points it along the new segment. For
			// example, speed (3,0,0) with the next point along +z becomes (0,0,3). If the two
			// positions are equal, normalized is zero, so the speed becomes zero.
			wayPoint.speed = wayPoint.speed.magnitude * (wp.position - wayPoint.position).normalized;
		}
		Add(wp);

		slimCounter++;
		// The counter resets after each slim, so slimming happens on the 101st addition and every
		// 101 after it.
		if (slimCounter > 100)
		{
			SlimRounte();

			slimCounter = 0;
		}
	}

	public bool IsArrival(long userId)
	{
		// An observer has arrived once its index reaches the last index minus its offset. For
		// example, size 10 and offset 2 means index 7 or more.
		return observerDic.ContainsKey(userId) && observerDic[userId].currentIndex >= size - observerDic[userId].distinationOffset - 1;
	}

	public WayPoint GetWayPoint(long userId)
	{
		wayPoint = null;

		if (observerDic.ContainsKey(userId) && observerDic[userId].currentIndex < size)
		{
			wayPoint = this[observerDic[userId].currentIndex];
		}
        return wayPoint;
	}

	public void AddObserver(long userId)
	{
		if (!observerDic.ContainsKey(userId))
		{
			observerDic.Add(userId, new RouteObserverInfo());
        }
	}

	public void RemoveObserver(long userId)
	{
		observerDic.Remove(userId);
	}

	public void MoveNext(long userId)
	{
		// Uses the same bound as IsArrival, so MoveNext never takes an index past size - offset -
		// 1.
		if (observerDic.ContainsKey(userId) && observerDic[userId].currentIndex < size - observerDic[userId].distinationOffset - 1)
		{
			observerDic[userId].currentIndex++;

			// Rescans only when the tracked slowest observer moved, since nobody else moving can
			// change which one is slowest.
			if (slowestObserver == userId)
			{
				FindSlowestObserver();
			}
        }
	}

	void FindSlowestObserver()
	{
		// If the tracked id was removed, the first key in enumeration order is taken as the
		// starting guess. With no observers, slowestObserver keeps its old value.
		if (!observerDic.ContainsKey(slowestObserver))
		{
			foreach (long id in observerDic.Keys)
			{
				slowestObserver = id;
				break;
			}
        }

		foreach (long id in observerDic.Keys)
		{
			if (observerDic[id].currentIndex < observerDic[slowestObserver].currentIndex)
			{
				slowestObserver = id;
			}
		}
	}

	public void SlimRounte()
	{
		if (!observerDic.ContainsKey(slowestObserver))
		{
			FindSlowestObserver();
		}

		if (!observerDic.ContainsKey(slowestObserver))
		{
			return;
		}

		// For example, if the slowest observer is at index 30, the first 30 points are removed,
		// every index drops by 30, and the slowest observer ends at 0.
		int currIndex = observerDic[slowestObserver].currentIndex;

		// size > 0 stops the loop if the list empties before currIndex removals.
		for (int i = 0; i < currIndex && size > 0; i++)
		{
			RemoveAt(0);
		}

		foreach (long id in observerDic.Keys)
		{
			observerDic[id].currentIndex -= currIndex;

			// A negative index means an observer was behind the tracked slowest one. This is only
			// logged, and the index is left negative.
			if(observerDic[id].currentIndex < 0)
			{
				DebugUtil.Log("Error:"+id+"  index"+observerDic[id].currentIndex);
			}
		}
	}
}

public class RouteObserverInfo
{
	public int currentIndex;
	public int distinationOffset;

	public RouteObserverInfo()
	{

	}
}

public class WayPoint
{
	public Vector3 position;
	public Vector3 speed;
}

/// <summary>
/// 队伍数据类
/// </summary>
public class TeamInfo
{
	private TeamMemberInfo mLearder;
	private List<TeamMemberInfo> mMembers;
	long mId;
	public TeamInfo()
	{
		mMembers = new List<TeamMemberInfo>();
	}

	public TeamMemberInfo learder
	{
		get { return mLearder; }
		set
		{
			// Assigning the same leader does nothing. A new leader is appended to members unless a
			// member with that id exists, and the previous leader stays in the list.
			if (mLearder != value)
			{
				mLearder = value;
				AddMember(mLearder);
			}
		}
	}

	public long id
	{
		get { return mId; }
		set { mId = value; }
	}

	public void AddMember(TeamMemberInfo info)
	{
		// Duplicates are detected by id, not by reference.
		for (int i = 0; i < members.Count; i++)
		{
			if (members[i].id == info.id)
			{
				return;
			}
		}
		members.Add(info);
	}

	public void RemoveMember(TeamMemberInfo info)
	{
		// The leader is cleared by id match before removing the member from the list.
		if (mLearder != null && info.id == mLearder.id)
		{
			mLearder = null;
		}
		members.Remove(info);
	}

	public List<TeamMemberInfo> members
	{
		get { return mMembers; }
		set { mMembers = value; }
	}

	public TeamMemberInfo GetMember(long id)
	{
		// Returns null when no member has the id.
		return mMembers.Find(delegate(TeamMemberInfo member) { return member.id == id; });
	}
}
/// <summary>
/// 角色信息
/// </summary>
public class TeamMemberInfo : BaseObjectInfo
{
	public RoleConst.Type type;
	public TeamMemberInfo(long id, string name, RoleConst.Type type) : base(id, name)
	{
		this.type = type;
	}
}
