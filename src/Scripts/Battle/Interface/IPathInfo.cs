/*
 * Empty interface in the Battle namespace with no members and no base interfaces.
 */
namespace Battle
{
    public interface IPathInfo
    {
    }
}
