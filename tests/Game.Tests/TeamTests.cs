/*
 * Checks, with no scene, that a team set as the model's own is found by its id and by a member's
 * role id, and that setting and clearing it raise their events in a fixed order.
 */
using System.Collections.Generic;
using Xunit;

// The team model has no screen of its own: the instance, guard, demo and well scene controllers fill it when a battle scene starts.
public class TeamTests
{
    [Fact]
    public void TeamsAreFoundByIdAndByEveryMemberAndLeaveWithThem()
    {
        var model = new TeamModel();
        var events = new List<string>();
        model.AddEventListener(TeamModel.EVENT_ADD_TEAM, e => events.Add(e.type));
        model.AddEventListener(TeamModel.EVENT_REMOVE_TEAM, e => events.Add(e.type));
        model.AddEventListener(TeamModel.EVENT_MY_TEAM_CHANGE, e => events.Add(e.type));
        var team = new TeamInfo { id = 7, learder = new TeamMemberInfo(1001, "p", RoleConst.Type.Player) };
        team.AddMember(new TeamMemberInfo(31011, "h", RoleConst.Type.Player));
        // The same hero is added a second time; the count of 2 checked below is what the team
        // keeps after these calls.
        team.AddMember(new TeamMemberInfo(31011, "h", RoleConst.Type.Player));
        model.myTeam = team;
        Assert.Equal(2, team.members.Count);
        Assert.Same(team, model.GetTeamById(7));
        Assert.Same(team, model.GetTeamByRole(31011));
        Assert.Equal(7, model.GetLeaderId(31011));
        Assert.True(model.IsLeader(1001));
        Assert.False(model.IsLeader(31011));
        // Once the team is cleared, a lookup by role gives null and GetLeaderId falls back to -1.
        model.myTeam = null;
        Assert.Null(model.GetTeamByRole(1001));
        Assert.Equal(-1, model.GetLeaderId(31011));
        // Setting the team raises add, then change; clearing it raises remove, then change. All
        // three listeners record into the one list, so this order is checked too.
        Assert.Equal(new[] { TeamModel.EVENT_ADD_TEAM, TeamModel.EVENT_MY_TEAM_CHANGE, TeamModel.EVENT_REMOVE_TEAM, TeamModel.EVENT_MY_TEAM_CHANGE }, events);
    }
}
