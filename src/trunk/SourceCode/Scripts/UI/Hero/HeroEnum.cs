/// <summary>
/// Holds a nested hero-type enum that has a single member, the captain, with value 0.
/// </summary>
public class HeroEnum
{
    public enum EnumHeroType
    {
        HERO_TYPE_CAPTAIN = 0 //队长: 无力敏智分类(category_0)
    }
}
