/*
 * Kinds of negative effect, numbered from zero with NONE as the default.
 */
namespace Battle
{
    public enum NegativeType
    {
        NONE,
        CONDITION,
        BUFF,
        CHANGE_ATTRIBUTE,
    }
}
