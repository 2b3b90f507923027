/*
 * Another empty Battle interface; it declares no members and extends nothing.
 */
namespace Battle
{
    public interface IStraightPathInfo
    {
    }
}
