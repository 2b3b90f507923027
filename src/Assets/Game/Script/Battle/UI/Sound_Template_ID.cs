/// <summary>
/// Enum of sound template IDs; BattleWinPanel_Open is its only member.
/// </summary>
public enum Sound_Template_ID
{
    BattleWinPanel_Open = 73017,
}
