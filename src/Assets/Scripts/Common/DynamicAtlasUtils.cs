using Interface.Base;

/// <summary>
/// 动态图集
/// </summary>
public class DynamicAtlasUtils
{
    public static Manager manager;
}
