/*
 * Walk action target kinds, a point or a character; POINT is the default.
 */
namespace Battle
{
    public enum WalkActionType
    {
        POINT,
        CHARACTER,
    }
}
