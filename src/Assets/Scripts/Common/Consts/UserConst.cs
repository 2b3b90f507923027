/// <summary>
/// Ids 1 to 12 have the same numbers as ResConst cost_ keys, e.g. PIRATE_GOLD and cost_7.
/// </summary>
public class UserConst
{
    //! 游戏币
    public const int GOLD = 1;
    //! 充值货币
    public const int CRYSTAL = 2;
    //! 战队经验
    public const int TEAM_EXP = 3;
    //! 战队等级
    public const int TEAM_LEVEL = 4;
    //! 体力: 进入基地/城市增加活力
    public const int ENERGY = 5;
    //! 技能点: 提升兵团技能
    public const int SKILL_POINT = 6;
    //! 海盗金币
    public const int PIRATE_GOLD = 7;
    //! VIP等级
    public const int VIP_LEVEL = 8;
    //! 玩家VIP当前充值总额
    public const int ACC_RECHARGE_CRYSTAL = 9;
    //! 龙币
    public const int DRAGON_GOLD = 10;
    //! 荣誉勋章
    public const int HONOUR_MEDAL = 11;
    //! 龙之鳞片
    public const int DRAGON_SCALE = 12;

    //! 体力上限
    public const int MAX_ENERGY = 20;

    /// <summary>
    /// SKILL_RECOVER_TIME below works out to 5 * 60 = 300.
    /// </summary>
    public const int VIP_LEVEL_LIMIT = 15;
    //每点技能点恢复时间
    public const int SKILL_RECOVER_TIME = 5 * 60;
}
