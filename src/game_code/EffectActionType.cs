/*
 * Integer codes for effect action kinds: STATIC, STATIC_COLLIDE, P2P, P2C, JOINT and STATIC_BONE.
 */
namespace Battle
{
    public class EffectActionType
    {
        public const int STATIC = 1;

        public const int STATIC_COLLIDE = 2;

        public const int P2P = 3;

        public const int P2C = 4;

        public const int JOINT = 5;

        public const int STATIC_BONE = 6;
    }
}
