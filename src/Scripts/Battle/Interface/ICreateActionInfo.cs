/*
 * Extends IActionInfo with a read-only caster and raw action data plus a settable created package.
 */
namespace Battle
{
    public interface ICreateActionInfo : IActionInfo
    {
        MemberInfo caster { get; }
        ActionInfoRaw actionRaw { get; }
        ActionPackageBase createPackage { get; set; }
    }
}
