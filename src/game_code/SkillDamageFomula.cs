/*
 * Integer codes choosing the normal or SP1 skill damage formula.
 */
namespace Battle
{
    public class SkillDamageFomula
    {
        public const int NORMAL = 0;

        public const int SP1 = 1;
    }
}
