/*
 * Integer codes for character actions, with helpers that detect skill actions and turn a code into
 * an animator state path from CharacterActionStateName.
 */
namespace Battle
{
    public class CharacterActionType
    {
        public const int IDLE = 0;

        public const int WALK = 1;

        public const int DEAD = 2;

        public const int WIN = 3;

        public const int BE_HIT = 4;

        public const int REVIVE = 5;

        public const int AT_SK = 100;

        /// <summary>
        /// Any code of 100 or more counts as a skill action, so 100, 101 and 150 all return true.
        /// </summary>
        public static bool IS_AT_SK(int type)
        {
            return type >= AT_SK;
        }

        /// <summary>
        /// Fixed codes map to their state paths, and codes of 100 or more append the number, so 101
        /// gives "CommonState.atsk101"; any other code, such as 6 or -1, returns an empty string.
        /// </summary>
        public static string TO_NAME_HASH(int characterActionType)
        {
            string nameHash = string.Empty;
            switch (characterActionType)
            {
                case IDLE:
                    nameHash = CharacterActionStateName.IDLE;
                    break;

                case WALK:
                    nameHash = CharacterActionStateName.WALK;
                    break;

                case WIN:
                    nameHash = CharacterActionStateName.WIN;
                    break;

                case DEAD:
                    nameHash = CharacterActionStateName.DEAD;
                    break;

                case BE_HIT:
                    nameHash = CharacterActionStateName.BE_HIT;
                    break;

                case REVIVE:
                    nameHash = CharacterActionStateName.REVIVE;
                    break;

                default:
                    if (CharacterActionType.IS_AT_SK(characterActionType))
                    {
                        nameHash = CharacterActionStateName.AT_SK + characterActionType;
                    }
                    break;
            }
            return nameHash;
        }
    }
}
