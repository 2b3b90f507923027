//! 阴影
public class ShadowConsts
{
    /// <summary>
    /// Four integer IDs, one per shadow case: own side, enemy, boss and normal.
    /// </summary>
    public const int MINE = 11018;
    public const int ENEMY = 11019;
    public const int BOSS = 11023;
    public const int NORMAL = 11031;
}
