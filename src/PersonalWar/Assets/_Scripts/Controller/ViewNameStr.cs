/// <summary>
/// View and atlas names for the pirate battle view, as strings.
/// </summary>
public class ViewNameStr
{
    public const string PirateBattleView = "PirateBattleView";
    public const string PirateBattleViewAtlas = "PirateBattleViewAtlas";
}
