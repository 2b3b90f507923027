/// <summary>
/// Sound IDs as integer constants. Background music uses 72001–72003, and sound effects start at
/// 73001. Effects run consecutively up to 73020, then jump to 73027 for plot dialog and 73028 for
/// the opening movie. 73021–73026 have no constant here. The values are plain literals that nothing
/// derives or checks, so a new entry must not reuse an existing ID.
/// </summary>
public class SoundConst
{
    //! 背景音乐
    //! 战斗音乐
    public const int BATTLE_MUSIC = 72001;
    //! 实例选择音乐
    public const int INSTTANCE_SELECT_MUSIC = 72002;
    //! 主城音乐
    public const int CASTLE_MUSIC = 72003;

    //! 音效
    //! 主界面获得银币或祝福
    public const int MAIN_VIEW_PLUS_SOUND = 73001;
    //! Boss出场
    public const int BOSS_COMMING_SOUND = 73002;
    //! 暴击
    public const int HIT_CRITICLE_SOUND = 73003;
    //! 物品出售
    public const int ITEM_SELL_SUCCESS_SOUND = 73004;
    //! 面板关闭
    public const int PANEL_CLOSE_SOUND = 73005;
    //! 弹出对话框
    public const int DIALOG_SHOW_SOUND = 73006;
    //! 点击查看对话框
    public const int CLICK_ITEM_SOUND = 73007;
    //! 购买成功
    public const int BUY_SUCCESS_SOUND = 73008;
    //! 被砍
    public const int BE_HIT_SOUND = 73009;
    //! 进化成功
    public const int EVOLUTION_SUCCESS_SOUND = 73010;
    //! 骑兵冲锋
    public const int CLOSE_ATTACK_SOUND = 73011;
    //! 闪避
    public const int DODGE_SOUND = 73012;
    //! 选择地图
    public const int CLICK_FLOOR_SOUND = 73013;
    //! 任务奖励
    public const int TASK_AWARD_SOUND = 73014;
    //! 符文镶嵌
    public const int ENCHANT_RUNE_SOUND = 73015;
    //! 远程发射
    public const int LONG_ATTACK_SOUND = 73016;
    //! 胜利胜利
    public const int BATTLE_WIN_SOUND = 73017;
    //! 悔恨不已
    public const int BATTLE_LOSE_SOUND = 73018;
    //! 战斗结算等级提升
    public const int BATTLE_ARMY_LEVEL_UP_SOUND = 73019;
    //! 功能按钮点击
    public const int FUNC_BUTTON_CLICK_SOUND = 73020;
    //! 剧情对话
    public const int PLOT_DIALOG_SOUND = 73027;

    public const int OPEN_MOVIE_SOUND = 73028;
}
