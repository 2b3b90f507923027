/*
 * Declares an empty interface, so implementing it adds no members and can only mark a type.
 */
namespace Battle
{
    public interface IMemberAI
    {
    }
}
