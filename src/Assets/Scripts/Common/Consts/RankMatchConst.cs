/*
 * Ranked-match settings: unlock level, 13 phases, 3 opponent picks per fight, the battle scene ID,
 * the no-match icon name, and help text.
 */
using UnityEngine;

public class RankMatchConst
{
    /// <summary>
    /// This is a mutable static; the level 10 in HELP_INFO is a literal and does not follow it.
    /// </summary>
    public static int OPEN_LEVEL = 10;
    public const int MAX_PHASE = 13;
    public const int MATCH_TIMES = 3;

    public const int BATTLE_SCENE_ID = 41003;

    public const string NO_MATCH_ICON = "panel_suijtx";

    public const int CHALLENGE_TIMES = 50;

    public const string HELP_INFO = "1.玩家战队等级达到10级开放此功能；\n2.每位玩家初始天梯积分值为1000，最低分数为800；\n3.根据玩家积分值不同，共将天梯分为五个阶位，最高级为“王者”级别；\n4.每位玩家每日拥有5次挑战机会，每次战斗有3次选择对手的机会，挑战次数次日5点更新重置；\n5.系统会根据当前玩家的综合实力，匹配战力相当的对手，战胜对手积分增加，反之积分减少；\n6.天梯管理员每日21：00定时发放奖励，阶位越高，奖励越丰厚！\n";
}
