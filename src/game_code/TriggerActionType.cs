/*
 * Integer codes for trigger action kinds: be hit, buff or summon.
 */
namespace Battle
{
    public class TriggerActionType
    {
        public const int NONE = 0;

        public const int BEHIT = 1;

        public const int BUFF = 2;

        public const int SUMMON = 3;
    }
}
