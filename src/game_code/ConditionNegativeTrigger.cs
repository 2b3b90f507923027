/*
 * Integer code for the active-skill trigger of negative conditions.
 */
namespace Battle
{
    public class ConditionNegativeTrigger
    {
        public const int ACTIVE_SKILL = 1;
    }
}
