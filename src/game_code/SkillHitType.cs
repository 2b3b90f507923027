/*
 * Integer codes for a skill hit's damage kind: none, physical or magic.
 */
namespace Battle
{
    public class SkillHitType
    {
        public const int NONE = 0;

        public const int PHYSICAL = 1;

        public const int MAGIC = 2;
    }
}
