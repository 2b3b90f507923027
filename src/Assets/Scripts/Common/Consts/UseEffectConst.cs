/// <summary>
/// 物品使用效果.
/// </summary>
public class UseEffectConst
{
    /// <summary>
    /// Values are compared as plain strings, so case matters.
    /// </summary>
    public const string TARGET_HERO = "hero";//作用英雄类型
    public const string TARGET_TEAM = "team";//作用战队类型

    public const string TYPE_EXP = "exp"; //经验类型
    public const string TYPE_VIGOUR = "vigour";//活力类型
    public const string TYPE_COPPER = "copper";//铜钱类型
    public const string TYPE_CRYSTAL = "crystal";//水晶类型
    public const string TYPE_VIP = "vip";//VIP经验
}
