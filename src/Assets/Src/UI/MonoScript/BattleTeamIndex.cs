/*
 * UI alias making BattleSide.TEAM1 the left owner team.
 */
using Battle;

public class BattleTeamIndex
{
    public const int LEFT_OWNER = BattleSide.TEAM1;
}
