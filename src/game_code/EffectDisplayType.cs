/*
 * Integer codes for effect display kinds: particle, animation, model or mix.
 */
namespace Battle
{
    public class EffectDisplayType
    {
        public const int NONE = 0;

        public const int PARTICLE = 1;

        public const int ANIMATION = 2;

        public const int MODEL = 3;

        public const int MIX = 4;
    }
}
