/*
 * Integer codes for how targets are selected: one per target, or by a circle, sector, rect or
 * bounce shape.
 */
namespace Battle
{
    public class TargetSelectionType
    {
        public const int NONE = 0;

        public const int CREATE_FOR_EACH_TARGET = 1;

        public const int CREATE_CIRCLE = 2;

        public const int CREATE_SECTOR = 3;

        public const int CREATE_RECT = 4;

        public const int CREATE_BOUNCE = 5;
    }
}
