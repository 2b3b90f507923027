/*
 * Walk AI handler kinds, with NONE first and therefore the default value.
 */
namespace Battle
{
    public enum WalkAIHandlerType
    {
        NONE,
        WALK_FORWARD,
        FOLLOW_TARGET,
    }
}
