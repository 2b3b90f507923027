/*
 * Tracks teams in two lookups, by team id and by member role id, plus the local player's team and
 * a shared FollowRoute. AddTeam and RemoveTeam keep both lookups in step and raise add or remove
 * events. Setting myTeam goes through them and then raises EVENT_MY_TEAM_CHANGE. Lookups return
 * null or -1 for unknown ids. ClearAllTeam empties everything without raising any event.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;

/// <summary>
/// 队伍数据层
/// </summary>
public class TeamModel : EventDispatcher, IModel
{
	public const string EVENT_ADD_TEAM = "eventAddTeam";
	public const string EVENT_REMOVE_TEAM = "eventRemoveTeam";
	public const string EVENT_MY_TEAM_CHANGE = "eventMyTeamChange";

	//队伍id对应队伍信息
	private Dictionary<long, TeamInfo> teamDic;
	//队长角色id对应队伍信息
	private Dictionary<long, TeamInfo> roleTeamDic;
	//我的队伍队伍信息
	private TeamInfo mMyTeam;

	//队伍跟随的路线
	private FollowRoute mFollowRoute;

	public TeamModel()
	{
		teamDic = new Dictionary<long, TeamInfo>();
		roleTeamDic = new Dictionary<long, TeamInfo>();
		mFollowRoute = new FollowRoute();
	}


	public int Id
	{
		get { return (int)EnumModel.Id.team; }
	}

	/// <summary>
	/// 添加队伍
	/// </summary>
	/// <param name="tInfo"></param>
	public void AddTeam(TeamInfo info)
	{
		if (info != null)
		{
			// Adding a team id that is already stored replaces the entry, and each listed member
			// is re-pointed at the new info.
			if (teamDic.ContainsKey(info.id))
			{
				teamDic.Remove(info.id);
			}
			teamDic.Add(info.id, info);
			foreach (TeamMemberInfo member in info.members)
			{
				if (roleTeamDic.ContainsKey(member.id))
				{
					roleTeamDic.Remove(member.id);
				}
				roleTeamDic.Add(member.id, info);
			}
			DispatchEvent(new CustomEvent(EVENT_ADD_TEAM, info));
		}
	}

	/// <summary>
	/// 移除队伍
	/// </summary>
	/// <param name="tInfo"></param>
	public void RemoveTeam(TeamInfo info)
	{
		if (info != null && teamDic.ContainsKey(info.id))
		{
			teamDic.Remove(info.id);
			foreach (TeamMemberInfo member in info.members)
			{
				// Members are unmapped using the info passed in, so it should list the same
				// members that were mapped when the team was added.
				roleTeamDic.Remove(member.id);
			}
			DispatchEvent(new CustomEvent(EVENT_REMOVE_TEAM, info));
		}
	}

	/// <summary>
	/// 根据角色与的id查找其队伍
	/// </summary>
	/// <param name="roleId"></param>
	/// <returns></returns>
	public TeamInfo GetTeamByRole(long roleId)
	{
		return roleTeamDic.ContainsKey(roleId) ? roleTeamDic[roleId] : null;
	}

	/// <summary>
	/// 查找是否有该队伍
	/// </summary>
	/// <param name="teamId"></param>
	/// <returns></returns>
	public TeamInfo GetTeamById(long teamId)
	{
		return teamDic.ContainsKey(teamId) ? teamDic[teamId] : null;
	}

	public TeamMemberInfo GetMemberInfo(long memberId)
	{
		return roleTeamDic.ContainsKey(memberId) ? roleTeamDic[memberId].GetMember(memberId) : null;
	}

	/// <summary>
	/// 获取队长id
	/// </summary>
	/// <param name="roleId">队员id</param>
	/// <returns></returns>
	public long GetLeaderId(long memberId)
	{
		// Returns the id of the member's team (TeamInfo.id), or -1 when the member is in no known
		// team.
		return roleTeamDic.ContainsKey(memberId) ? roleTeamDic[memberId].id : -1;
	}

	public TeamInfo myTeam
	{
		get { return mMyTeam; }
		set
		{
			// A non-null value is stored and added to both lookups. Null removes the current team;
			// when there is no current team, RemoveTeam ignores the null.
			if (value != null)
			{
				mMyTeam = value;
				AddTeam(value);
			}
			else
			{
				RemoveTeam(mMyTeam);
				mMyTeam = null;
			}

			// Raised in both branches, so even setting null twice notifies listeners.
			DispatchEvent(new CustomEvent(EVENT_MY_TEAM_CHANGE, myTeam));
        }
	}
	/// <summary>
	/// 是否是队伍队长
	/// </summary>
	/// <param name="roleId"></param>
	/// <returns></returns>
	public bool IsLeader(long roleId)
	{
		return roleTeamDic.ContainsKey(roleId) && roleTeamDic[roleId].learder.id == roleId;
    }

	public FollowRoute followRoute
	{
		get
		{
			return mFollowRoute;
		}
	}

	/// <summary>
	/// 清空数据
	/// </summary>
	public void ClearAllTeam()
	{
		// No event is raised, and followRoute keeps its waypoints and observers.
		teamDic.Clear();
		roleTeamDic.Clear();
		mMyTeam = null;
	}
}
