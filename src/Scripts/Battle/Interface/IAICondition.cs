/*
 * An AI condition exposes its condition type and an integer mode.
 */
using Battle;

namespace Battle
{
    public interface IAICondition
    {
        AIConditionType type { get; set; }
        int mode { get; set; }
    }
}
