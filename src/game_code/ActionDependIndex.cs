/*
 * Negative sentinel codes for action dependency indices: none, each, current and next.
 */
namespace Battle
{
    public class ActionDependIndex
    {
        public const int NONE = -1;

        public const int EACH = -2;

        public const int CURRENT = -3;

        public const int NEXT = -4;
    }
}
