/*
 * Integer codes for special action kinds, numbered from 11 to 23 with 14 unused; PAUSE shares the
 * value 11 with ActionType.SPECIAL.
 */
namespace Battle
{
    public class SpecialActionType
    {
        public const int NONE = 0;

        public const int PAUSE = 11;

        public const int PLAY = 12;

        public const int DELEGATE = 13;

        public const int TIME_COUNT = 15;

        public const int CONTINOUSE = 16;

        public const int MOVE_TARGET = 17;

        public const int BURST_PAUSE = 18;

        public const int BURST_PLAY = 19;

        public const int CAMERA_SHAKE = 20;

        public const int SWAP = 21;

        public const int BLINK_TARGET = 22;

        public const int SOUND = 23;
    }
}
