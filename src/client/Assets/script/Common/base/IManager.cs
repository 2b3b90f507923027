/*
 * Empty interface: it declares no members to implement.
 */
namespace Interface.Base
{
    public interface IManager
    {
    }
}
