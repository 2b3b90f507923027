/*
 * Instance module command codes; each member's value matches the number in its name.
 */
namespace InstanceModule
{
    public enum MessageId
    {
        CS_11004 = 11004,
        CS_11006 = 11006,
        CS_11204 = 11204,
    }
}
