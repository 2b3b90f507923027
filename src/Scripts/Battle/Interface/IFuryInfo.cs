/*
 * Adds a long hitValue to the effect data of IEffectInfo.
 */
namespace Battle
{
    public interface IFuryInfo : IEffectInfo
    {
        long hitValue { get; }
    }
}
