/*
 * Integer codes for damage reduction scope: all, physical or magic.
 */
namespace Battle
{
    public class ReduceDamageType
    {
        public const int ALL = 0;

        public const int PHSYCAL = 1;

        public const int MAGIC = 2;
    }
}
