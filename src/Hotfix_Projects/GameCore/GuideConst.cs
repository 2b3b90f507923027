/// <summary>
/// Identifiers for the guide system: a 0.35 delay interval, guide step ids, hero template ids,
/// first-battle scene ids, a guide NPC id, four style values from 0 to 3, arrow directions, and
/// string keys for panels and targets. The arrow values 8, 2, 4 and 6 match the numeric keypad
/// positions for up, down, left and right. Most string values are the constant name in PascalCase,
/// such as ChestMainPanel, while NPC stays in capitals. Some ids repeat values held elsewhere, such
/// as 41006 in GuardConst.SCENE_ID and 31011 in HeroConst.FIRST_HERO_ID; changing one copy does not
/// change the other.
/// </summary>
public class GuideConst
{
	public const float DELAY_INTERVAL = 0.35f;
    public const int GUIDE_ID_BREAK_CAST_1 = 39;
    public const int GUIDE_ID_BREAK_CAST_2 = 40;
    public const int GUIDE_ID_CHOU_BAO_XIANG = 105;
    public const int GUIDE_ID_FIRST_CHAPTER_LAST_STEP = 29;//第一章最后一波引导id
    public const int HERO_ID_QUAN_NENG = 31011;
    public const int HERO_ID_BING_NV = 31005;
    public const int HERO_ID_FENG_XING = 31017;
    public const int SCENE_ID_FIRST_BATTLE_1 = 41006;
    public const int SCENE_ID_FIRST_BATTLE_2 = 41005;
    public const int GUIDE_NPC_ID = 31002;

    public const int GUIDE_STYLE_TIP = 0;
    public const int GUIDE_STYLE_FEATURE = 1;
    public const int GUIDE_STYLE_NPC = 2;
    public const int GUIDE_STYLE_MONSTER = 3;

    public const int ARROW_DIR_UP = 8;
    public const int ARROW_DIR_DOWN = 2;
    public const int ARROW_DIR_LEFT = 4;
    public const int ARROW_DIR_RIGHT = 6;

    public const string GUIDE_ENCHANT_MAIN_PANEL = "EnchantMainPanel";
    public const string GUIDE_ENCHANT_HERO_PANEL = "EnchantHeroPanel";
    public const string GUIDE_SIGN_MAIN = "SignMain";
    public const string GUIDE_MAIN_VIEW = "MainView";
    public const string GUIDE_HERO_MAIN = "HeroMain";
    public const string GUIDE_HERO_INFO_PANEL = "HeroInfoPanel";
    public const string GUIDE_ALERT_CONTAINER = "AlertContainer";
    public const string GUIDE_CHAPTER_PANEL = "ChapterPanel";
    public const string GUIDE_BLOCK_PANEL = "BlockPanel";
    public const string GUIDE_RUNE_PANEL = "RunePanel";
    public const string GUIDE_HERO_ADVANCE_PANEL = "HeroAdvancePanel";
    public const string GUIDE_INSTANCE_PANEL = "InstancePanel";
    public const string GUIDE_HERO_TROOP_PANEL = "HeroTroopPanel";
    public const string GUIDE_THE_WELL_OF_ETEMITY_MAIN_PANEL = "TheWellOfEtemityMainPanel";
    public const string GUIDE_BATTLE_WIN_PANEL = "BattleWinPanel";
    public const string GUIDE_CHEST_MAIN_PANEL = "ChestMainPanel";
    public const string GUIDE_CHEST_SURE_PANEL = "ChestSurePanel";
    public const string GUIDE_CHEST_AWARD_PANEL = "ChestAwardPanel";
    public const string GUIDE_HERO_GAIN_WAY = "HeroGainWay";
    public const string GUIDE_BAG_HC_INFO_PANEL = "BagHcInfoPanel";
    public const string GUIDE_RANK_MATCH_MAIN_PANEL = "RankMatchMainPanel";
    public const string GUIDE_MERCENARY_MAIN_PANEL = "MercenaryMainPanel";
    public const string GUIDE_MERCENARY_TRAN_PANEL = "MercenaryTranPanel";
    public const string GUIDE_MERCENARY_ROB_PANEL = "MercenaryRobPanel";
    public const string GUIDE_TASK_MAIN_PANEL = "TaskMainPanel";
    public const string GUIDE_BAG_MAIN_PANEL = "BagMainPanel";
    public const string GUIDE_BAG_INFO_PANEL = "BagInfoPanel";
    public const string GUIDE_BAG_USE_PANEL = "BagUsePanel";
    public const string GUIDE_TASK_FINISH_PANEL = "TaskFinishPanel";
    public const string GUIDE_BATTLE_ARMY_CHANGE_NAME = "BattleArmyChangeName";
    public const string GUIDE_BATTLE_MAIN_PANEL = "BattleMainPanel";
    public const string GUIDE_ALCHEMY_CHOOSE = "AlchemyChoose";
    public const string GUIDE_PIRATE_BATTLE_MAIN_PANEL = "PirateBattleMainPanel";
    public const string GUIDE_NPC = "NPC";
    public const string GUIDE_MONSTER = "Monster";
    public const string GUIDE_CAST_SPELL = "CastSpell";
    public const string GUIDE_CAST_DEMO_SPELL = "CastDemoSpell";
    public const string GUIDE_DEMO_TALK1 = "DemoTalk1";
}
