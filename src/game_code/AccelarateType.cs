/*
 * Integer codes for constant, accelerating or decelerating speed profiles.
 */
namespace Battle
{
    public class AccelarateType
    {
        public const int CONSTANT = 0;

        public const int ACCELERATE = 1;

        public const int DECELERATE = 2;
    }
}
