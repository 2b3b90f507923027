/// <summary>
/// NPC IDs taken from the feature constants; pirate battle is 9.
/// </summary>
public class NPCIdConst
{
    public const int PIRATE_BATTLE = MainOpenConstants.PIRATE_BATTLE;
}
