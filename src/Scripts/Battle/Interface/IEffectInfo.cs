/*
 * Describes one effect from caster to target, exposing immune, hit and kill results plus methods
 * to compute and trigger them.
 */
namespace Battle
{
    public interface IEffectInfo
    {
        MemberInfo caster { get; }
        MemberInfo target { get; }
        bool isImmune { get; }
        bool isHit { get; }
        bool causeTargetDead { get; }
        void CaculateAll();
        void Trigger();
    }
}
