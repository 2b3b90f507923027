/*
 * Integer codes for character effect actions: move, scale, rotate, blink and blink back.
 */
namespace Battle
{
    public class CharacterEffectActionType
    {
        public const int NONE = 0;

        public const int MOVE = 1;

        public const int SCALE = 2;

        public const int ROTATE = 3;

        public const int BLINK = 4;

        public const int BLINK_BACK = 5;
    }
}
