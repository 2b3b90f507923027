/// <summary>
/// Data holder for a hero, its previous quality, power and attributes, compensation attributes, and
/// one skill's name, description, icon and type.
/// </summary>
public class AdvanceInfo
{
    public HeroInfo heroInfo;
    public int prevQuality;
    public int prevPower;
    public BattleAttribute prevAttr;
    public BattleAttribute compensationAttr;
    public string skillName;
    public string skillDesc;
    public int skillIcon;
    public int skillType;
}
