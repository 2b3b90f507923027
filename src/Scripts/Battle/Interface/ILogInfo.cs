/*
 * Requires only a read-only float timeStamp from each implementer.
 */
namespace Battle
{
    public interface ILogInfo
    {
        float timeStamp { get; }
    }
}
