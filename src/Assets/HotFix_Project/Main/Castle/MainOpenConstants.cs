/// <summary>
/// Integer IDs 1 to 18, one for each feature name and all distinct; NPCIdConst.PIRATE_BATTLE reuses
/// the value 9 from PIRATE_BATTLE.
/// </summary>
public class MainOpenConstants
{
    public const int BATERENG_TRAIN = 1;
    public const int MODEL_SHOP = 2;
    public const int LESO_ARENA = 3;
    public const int VIP_SHOP = 4;
    public const int ALCHEMY = 5;
    public const int MERCENARY = 6;
    public const int ETERNAL_TOWER = 7;
    public const int MAIL_CENTER = 8;
    public const int PIRATE_BATTLE = 9;
    public const int ETERNITY_FOUNTAIN = 10;
    public const int NIGHTMARE = 11;
    public const int RECRUIT = 12;
    public const int BOX = 13;
    public const int TIANTI_RULE = 14;
    public const int SHENSHI_STAR = 15;
    public const int STREGHTEN = 16;
    public const int GODEQUIP = 17;
    public const int STAR_RULE = 18;
}
