/*
 * Battle enums for AI conditions and handlers, attack and burst readiness, loss reasons, member
 * and model kinds, and match types.
 */
namespace Battle
{
    public enum AIConditionType
    {
        NONE = 0,
        ALIVE = 1,
        READY = 2,
        ALL_RAEDY = 3,
        TARGET_IN_CAUSION_AREA = 4,
        ATTACK = 5,
        SKILL = 6,
        BURST = 7,
        HP = 8,
        FURY = 9,
        SIDE = 10,
        ENV = 11,
        ALL_READY_DELAY = 12,
        BETRAY = 13,
        SUMMON_TYPE = 14,
        EVENT_BE_HIT = 15,
        SHAPE_SHIFT = 16,
        WALK_ENABLE = 17,
    }

    public enum AIHandlerType
    {
        /// <summary>
        /// Handler kinds below NONE are negative, so they stay apart from the positive regular
        /// handlers.
        /// </summary>
        SHAPE_SHIFT = -2,
        SUMMON_TICK = -1,
        NONE = 0,
        WALK = 1,
        FOLLOW_MASTER = 2,
        ALL_READY_DELAY = 3,
    }

    public enum AttackState
    {
        /// <summary>
        /// Numbering starts at 1, so default(AttackState), which is 0, matches no member;
        /// BurstState and BattleType do the same.
        /// </summary>
        CD = 1,
        OK = 2,
        ATTACKING = 3,
    }

    public enum BattleLoseType
    {
        NONE ,
        NORMAL,
        TIMEOUT,
        FORCE_QUIT ,
    }

    //  战斗单元类型
    public enum BattleMemberType
    {
        NONE = 0,
        HERO = 1,
        MONSTER = 2,
        /// <summary>
        /// HERO 1, MONSTER 2 and SUMMON 4 are distinct bits.
        /// </summary>
        SUMMON = 1 << 2,
    }

    public enum BattleModelType
    {
        NONE ,
        CHARACTER ,
        EFFECT ,
    }

    public enum BattleType
    {
        // player vs environment
        PVE = 1,
        // player vs player auto
        PVP = 2,
        // player vs player manual
        PVP_MANUAL = 3,
    }

    public enum BurstState
    {
        CD = 1,
        OK = 2,
        CASTING = 3,
    }
}
