/// <summary>
/// Groups a HeroInfo, a BattleAttribute and a string in public fields.
/// </summary>
public class EvolveInfo
{
    public HeroInfo heroInfo;
    public BattleAttribute prevAttr;
    public string prevGrowAttr;
}
