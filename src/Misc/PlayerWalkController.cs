/// <summary>
/// Walks toward player.terminalPosition, stopping within the castle point stop distance.
/// </summary>
public class PlayerWalkController : BaseWalkController
{
    public Player player;

    public void WalkToTerminal()
    {
        WalkTo(player.terminalPosition, CastleConst.STOP_DISTANCE_POINT);
    }
}
