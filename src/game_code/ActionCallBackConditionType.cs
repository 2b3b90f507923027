/*
 * Integer codes for the condition that fires an action callback, from none to state over.
 */
namespace Battle
{
    public class ActionCallBackConditionType
    {
        public const int NONE = 0;

        public const int ANIMATION_TIME = 1;

        public const int POSITION = 2;

        public const int IMMEDIATE = 3;

        public const int STATEOVER = 4;
    }
}
