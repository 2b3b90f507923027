/*
 * Extends IEffectInfo with a hit's long value, both sides' fury, a critical flag, the hit type and
 * the skill effect type.
 */
namespace Battle
{
    public interface IHitInfo : IEffectInfo
    {
        long hitValue { get; }
        float casterFury { get; }
        float targetFury { get; }
        bool isCritical { get; }
        int hitType { get; }
        int skillEffectType { get; }
    }
}
