/// <summary>
/// Only one tab group id, 90, is defined.
/// </summary>
public class TabGroupConst
{
    /// <summary>
    /// 英雄部队标签
    /// </summary>
    public const int TAB_GROUP_HERO_TROOP_PANEL = 90;
}
