/// <summary>
/// Test-battle settings: state and team flags, the scene id, fight length, template and effect ids,
/// two runtime switches for logging and skipping the demo, and five-entry hero id arrays, one per
/// side.
/// </summary>
public class DemoConst
{
	//demo 用于测试战斗
	public const int BATTLE_STATE_START = 1;
	public const int BATTLE_STATE_NONE = 0;

    //默认队伍
    public const int TEAM_MY = 0;
    public const int TEAM_ENEMY = 1;

    public const int DEMO_SCENE_ID = 45003;

    //战斗时长(秒)、第一个英雄、角色影子特效
    public const float BATTLE_FIGHTING_TIME = 90f;
    public const int DEMO_FIRST_HERO_TEMPLATE_ID = 31020;
    public const int DEMO_SHADOW_EFFECT_ID = 11018;

    public static bool SHOW_LOG_INFO = false;

    //ignore DEMO battle
    public static bool IGNORE_DEMO_BATTLE = false;

    public static int[] enemyIdArr = {31010,31026,31027,31021,31015};

    public static int[] myIdArr = {31020,31019,31012,31005,31011};
}
