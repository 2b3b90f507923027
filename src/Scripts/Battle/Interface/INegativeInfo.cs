/*
 * Empty interface in the Battle namespace; it declares no members.
 */
namespace Battle
{
    public interface INegativeInfo
    {
    }
}
