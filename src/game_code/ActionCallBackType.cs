/*
 * Integer codes for action callback kinds: none, next or extra.
 */
namespace Battle
{
    public class ActionCallBackType
    {
        public const int NONE = 0;

        public const int NEXT = 1;

        public const int EXTRA = 2;
    }
}
