/*
 * Integer codes for skill action kinds: FINAL_X, AUTO_X and negative.
 */
namespace Battle
{
    public class SkillActionType
    {
        public const int FINAL_X = 1;

        public const int AUTO_X = 2;

        public const int NEGATIVE = 3;
    }
}
