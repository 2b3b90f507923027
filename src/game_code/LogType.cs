/*
 * Battle log entry kinds, numbered from zero in listed order, with NONE as the default.
 */
namespace Battle
{
    public enum LogType
    {
        NONE,
        CAST,
        HIT,
        HIT_EXTRA,
        HIT_DRAINS,
        FURY,
        BUFF,
        BUFF_HIT,
        BUFF_FURY,
        SUMMON,
        NEGATIVE,
        RESTORE_HP,
        RESTORE_FURY,
    }
}
