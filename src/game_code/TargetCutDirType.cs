/*
 * Integer codes for a target cut direction: left 1 or right 2.
 */
namespace Battle
{
    public class TargetCutDirType
    {
        public const int LEFT = 1;

        public const int RIGHT = 2;
    }
}
